// Stand-in for RazorEngineCore's RazorEngineTemplateBase: the base class the generated template
// code calls (WriteLiteral, Write, attribute writes, ExecuteAsync) and that collects the output.
using System.Text;
using System.Threading.Tasks;

namespace RazorEngineCore
{
    public abstract class RazorEngineTemplateBase
    {
        private readonly StringBuilder _output = new StringBuilder();
        private string _attributeSuffix;

        public dynamic Model { get; set; }

        public virtual void WriteLiteral(string literal = null) => _output.Append(literal);

        public virtual void Write(object obj = null) => _output.Append(obj);

        public virtual void BeginWriteAttribute(string name, string prefix, int prefixOffset, string suffix, int suffixOffset, int attributeValuesCount)
        {
            _attributeSuffix = suffix;
            _output.Append(prefix);
        }

        public virtual void WriteAttributeValue(string prefix, int prefixOffset, object value, int valueOffset, int valueLength, bool isLiteral)
        {
            _output.Append(prefix);
            _output.Append(value);
        }

        public virtual void EndWriteAttribute() => _output.Append(_attributeSuffix);

        public virtual Task ExecuteAsync() => Task.CompletedTask;

        public virtual string Result() => _output.ToString();
    }
}

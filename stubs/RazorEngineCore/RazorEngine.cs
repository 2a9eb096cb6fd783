// Stand-in for RazorEngineCore's RazorEngine, compilation options builder and compiled template:
// the template text is turned into C# by the served Razor parser and compiled in memory by Roslyn.
using Microsoft.AspNetCore.Razor.Language;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;

namespace RazorEngineCore
{
    /// <summary>
    /// This stub's builder offers only AddUsing and AddAssemblyReference(Assembly), unlike
    /// RazorEngineCore's, which also has AddAssemblyReferenceByName, AddAssemblyReference(Type),
    /// AddMetadataReference and Inherits.
    /// </summary>
    public interface IRazorEngineCompilationOptionsBuilder
    {
        void AddUsing(string namespaceName);

        void AddAssemblyReference(Assembly assembly);
    }

    public interface IRazorEngineCompiledTemplate<out T> where T : RazorEngineTemplateBase
    {
        /// <summary>
        /// Only Run exists on this stub's compiled template, unlike RazorEngineCore's, which also
        /// offers RunAsync and saving to a file or stream.
        /// </summary>
        string Run(Action<T> initializer = null);
    }

    public class RazorEngine
    {
        public IRazorEngineCompiledTemplate<T> Compile<T>(string content, Action<IRazorEngineCompilationOptionsBuilder> builderAction = null, CancellationToken cancellationToken = default)
            where T : RazorEngineTemplateBase
        {
            var options = new CompilationOptionsBuilder();
            options.AddAssemblyReference(typeof(T).Assembly);
            builderAction?.Invoke(options);

            // Only the usings added through the builder reach the template here, unlike
            // RazorEngineCore, whose options add System.Linq, System.Collections and
            // System.Collections.Generic by default.
            var code = GenerateCode(content, typeof(T), options.Usings);
            var assembly = Emit(code, options.Assemblies, cancellationToken);
            return new CompiledTemplate<T>(assembly.GetType("TemplateNamespace.Template", true));
        }

        private static string GenerateCode(string content, Type baseType, IEnumerable<string> usings)
        {
            var text = new StringBuilder();
            foreach (var name in usings)
            {
                text.Append("@using ").AppendLine(name);
            }
            text.Append(content);

            var engine = RazorProjectEngine.Create(
                RazorConfiguration.Default,
                RazorProjectFileSystem.Create("."),
                builder =>
                {
                    builder.SetNamespace("TemplateNamespace");
                    builder.SetBaseType(baseType.FullName.Replace('+', '.'));
                    builder.ConfigureClass((document, node) => node.ClassName = "Template");
                });

            var source = RazorSourceDocument.Create(text.ToString(), "Template.cshtml");
            var document = engine.Process(source, FileKinds.Legacy, Array.Empty<RazorSourceDocument>(), Array.Empty<TagHelperDescriptor>());
            var csharp = document.GetCSharpDocument();
            var error = csharp.Diagnostics.FirstOrDefault(d => d.Severity == RazorDiagnosticSeverity.Error);
            if (error != null)
            {
                throw new RazorEngineCompilationException(error.GetMessage(), csharp.GeneratedCode);
            }
            return csharp.GeneratedCode;
        }

        private static Assembly Emit(string code, IEnumerable<Assembly> assemblies, CancellationToken cancellationToken)
        {
            var references = assemblies
                .Concat(new[] { typeof(object).Assembly, typeof(Enumerable).Assembly, typeof(Uri).Assembly, typeof(Microsoft.CSharp.RuntimeBinder.Binder).Assembly })
                .Concat(new[] { "netstandard", "System.Runtime" }.Select(TryLoad).Where(a => a != null))
                .Where(a => !a.IsDynamic && !string.IsNullOrEmpty(a.Location))
                .Select(a => a.Location)
                .Distinct()
                .Select(location => (MetadataReference)MetadataReference.CreateFromFile(location));

            var compilation = CSharpCompilation.Create(
                "RazorTemplate_" + Guid.NewGuid().ToString("N"),
                new[] { CSharpSyntaxTree.ParseText(code, cancellationToken: cancellationToken) },
                references,
                new CSharpCompilationOptions(OutputKind.DynamicallyLinkedLibrary));

            using (var stream = new MemoryStream())
            {
                var result = compilation.Emit(stream, cancellationToken: cancellationToken);
                if (!result.Success)
                {
                    var errors = result.Diagnostics.Where(d => d.Severity == DiagnosticSeverity.Error).Select(d => d.ToString());
                    throw new RazorEngineCompilationException(string.Join(Environment.NewLine, errors), code);
                }
                return Assembly.Load(stream.ToArray());
            }
        }

        private static Assembly TryLoad(string name)
        {
            try
            {
                return Assembly.Load(name);
            }
            catch
            {
                return null;
            }
        }

        private class CompilationOptionsBuilder : IRazorEngineCompilationOptionsBuilder
        {
            public List<string> Usings { get; } = new List<string>();

            public HashSet<Assembly> Assemblies { get; } = new HashSet<Assembly>();

            public void AddUsing(string namespaceName) => Usings.Add(namespaceName);

            public void AddAssemblyReference(Assembly assembly) => Assemblies.Add(assembly);
        }

        private class CompiledTemplate<T> : IRazorEngineCompiledTemplate<T> where T : RazorEngineTemplateBase
        {
            private readonly Type _templateType;

            public CompiledTemplate(Type templateType) => _templateType = templateType;

            public string Run(Action<T> initializer = null)
            {
                var instance = (T)Activator.CreateInstance(_templateType);
                initializer?.Invoke(instance);
                instance.ExecuteAsync().GetAwaiter().GetResult();
                return instance.Result();
            }
        }
    }

    public class RazorEngineCompilationException : Exception
    {
        public RazorEngineCompilationException(string message, string generatedCode) : base(message)
        {
            GeneratedCode = generatedCode;
        }

        public string GeneratedCode { get; }
    }
}

/*
 * An ICourierLogger whose every method has an empty body, so all log calls are discarded; both
 * client and server defaults bind it.
 */
namespace Tallarel.Courier.Container
{
    class NullCourierLogger: ICourierLogger
    {
        public void Debug(string message)
        {
        }

        public void Error(string message)
        {
        }

        public void Error(System.Exception exception)
        {
        }

        public void Error(string message, System.Exception exception)
        {
        }

        public void Info(string message)
        {
        }

        public void Trace(string message)
        {
        }
    }
}

namespace Tallarel.Helpdesk.DomainCore
{
    public interface IExecutable
    {
        void Execute();
    }
}

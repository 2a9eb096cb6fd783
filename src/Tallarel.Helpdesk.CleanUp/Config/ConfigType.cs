/*
 * Lists the cleanup kinds; Chat is the only value CleanUpService handles.
 */
namespace Tallarel.Helpdesk.CleanUp.Config
{
    public enum ConfigType 
    {        
        Chat
    }
}

/*
 * Eight view kinds numbered 0 to 7; Custom = 0 is the default value and NeedsMyApproval is 7.
 */
namespace Tallarel.Helpdesk.DomainModel.CustomFiltering
{
  
    public enum ViewType
    {
        Custom,

        AllTickets,

        AssignedToMe,

        WatchedTickets,

        MyTickets,
        
        AbsentUserTickets,

        GlobalAdminsCustom,

        NeedsMyApproval
    }
   
}

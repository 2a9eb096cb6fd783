/*
 * Declares a check and a switch for the data transfer triggers' state.
 */
namespace Tallarel.nVision.Web.Prerequisites
{
    internal interface IPrerequisitesService
    {
        bool AreDataTransferTriggersEnabled();
        void SwitchDataTransferTrigger(bool isTriggerActive);
    }
}

/*
 * Declares how callers read and set the enabled state of the data transfer triggers.
 */
namespace Tallarel.nVision.Web.Prerequisites
{
    public interface IPrerequisitesService
    {
        bool AreDataTransferTriggersEnabled();
        void SwitchDataTransferTrigger(bool isTriggerActive);
    }
}

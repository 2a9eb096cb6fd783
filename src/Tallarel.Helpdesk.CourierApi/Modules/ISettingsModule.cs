namespace Tallarel.Helpdesk.CourierApi.Modules
{
    /// <summary>
    /// nVision tells the Helpdesk that its settings changed, so cached settings are read again.
    /// </summary>
    public interface ISettingsModule
    {
        void NotifySettingsChanged();
    }
}

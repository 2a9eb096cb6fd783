/*
 * Holds an application's fixed integer id and a friendly name that defaults to empty and can be
 * changed later.
 */
namespace Tallarel.BusinessView.ActivityCompactingHost.DictionaryBuilding
{
    public class ApplicationDetails
    {
        public ApplicationDetails(int id, string friendlyName = "")
        {
            this.Id = id;
            this.FriendlyName = friendlyName;
        }

        public string FriendlyName { get; set; }

        public int Id { get; }
    }
}

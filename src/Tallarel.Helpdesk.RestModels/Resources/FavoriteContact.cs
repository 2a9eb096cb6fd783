/*
 * Holds the user id of one favorite contact as a single integer.
 */
namespace Tallarel.Helpdesk.RestModels.Resources
{
    public class FavoriteContact
    {
        public int FavoriteUserId { get; set; }
    }
}

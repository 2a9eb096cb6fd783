/*
 * A counter reference made of a numeric id and a name.
 */
namespace Tallarel.SecurityDashboard.RestModels.Widget.Network
{
    public class CounterModel
    {
        public int Id { get; set; }

        public string Name { get; set; }
    }
}

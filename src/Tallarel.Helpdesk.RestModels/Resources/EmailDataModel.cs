/*
 * Exposes EmailData under another name and adds no members or rules.
 */
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.Resources
{
    public class EmailDataModel : EmailData
    {
    }
}

namespace Tallarel.Helpdesk.DataContext
{
   public class Config
   {
      /// <summary>
      /// Schema name for this module's tables, separate from the base schema the service is given.
      /// </summary>
      public static string DefaultSchema => "helpdesk";
   }
}

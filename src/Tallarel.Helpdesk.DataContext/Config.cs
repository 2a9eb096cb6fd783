namespace Tallarel.Helpdesk.DataContext
{
   public class Config
   {
      /// <summary>
      /// Schema name for this module's tables, separate from the base schema the service is given.
      /// </summary>
      public static string DefaultSchema => "helpdesk";

      /// <summary>
      /// Culture whose collation sorts text when the request names none, English as the
      /// translations and templates fall back to.
      /// </summary>
      public static nVision.Web.DomainCore.Culture DefaultCulture => nVision.Web.DomainCore.Culture.En;
   }
}

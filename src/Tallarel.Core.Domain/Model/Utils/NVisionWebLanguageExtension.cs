/*
 * Maps each nVisionWebLanguage value to the Culture value with the same member name, one case per
 * language. Any value without a case, such as an undefined number cast to the enum, throws
 * ArgumentOutOfRangeException. Adding a member to nVisionWebLanguage therefore needs a matching
 * case here and a matching Culture member, or Convert fails at run time for that language.
 */
using System;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Core.Domain.Model.Utils
{
  public static class nVisionWebLanguageExtension
  {
    /// <summary>
    /// As an extension method it is called as language.Convert(). The mapping goes by case label,
    /// not by numeric value, so the two enums may number their members differently without breaking
    /// it.
    /// </summary>
    public static Culture Convert(this nVisionWebLanguage language)
    {
      switch (language)
      {
        case nVisionWebLanguage.Pl:
          return Culture.Pl;
        case nVisionWebLanguage.En:
          return Culture.En;
        case nVisionWebLanguage.De:
          return Culture.De;
        case nVisionWebLanguage.Es:
          return Culture.Es;
        case nVisionWebLanguage.Bg:
          return Culture.Bg;
        case nVisionWebLanguage.Lt:
          return Culture.Lt;
        case nVisionWebLanguage.Pt:
          return Culture.Pt;
        case nVisionWebLanguage.Id_Id:
          return Culture.Id_Id;
        case nVisionWebLanguage.Ms_My:
          return Culture.Ms_My;
        case nVisionWebLanguage.Cs_Cz:
          return Culture.Cs_Cz;
        case nVisionWebLanguage.Fr_Fr:
          return Culture.Fr_Fr;
        case nVisionWebLanguage.It_It:
          return Culture.It_It;
        case nVisionWebLanguage.Hu_Hu:
          return Culture.Hu_Hu;
        case nVisionWebLanguage.Nl_Nl:
          return Culture.Nl_Nl;
        case nVisionWebLanguage.Uz_Uz:
          return Culture.Uz_Uz;
        case nVisionWebLanguage.Ro_Ro:
          return Culture.Ro_Ro;
        case nVisionWebLanguage.Sk_Sk:
          return Culture.Sk_Sk;
        case nVisionWebLanguage.Sv_Se:
          return Culture.Sv_Se;
        case nVisionWebLanguage.Vi_Vn:
          return Culture.Vi_Vn;
        case nVisionWebLanguage.Tr_Tr:
          return Culture.Tr_Tr;
        case nVisionWebLanguage.El_Gr:
          return Culture.El_Gr;
        case nVisionWebLanguage.Ru_Ru:
          return Culture.Ru_Ru;
        case nVisionWebLanguage.Uk_Ua:
          return Culture.Uk_Ua;
        case nVisionWebLanguage.Hi_In:
          return Culture.Hi_In;
        case nVisionWebLanguage.Th_Th:
          return Culture.Th_Th;
        case nVisionWebLanguage.Ko_Kr:
          return Culture.Ko_Kr;
        case nVisionWebLanguage.Zh_Cn:
          return Culture.Zh_Cn;
        case nVisionWebLanguage.Ja_Jp:
          return Culture.Ja_Jp;
        case nVisionWebLanguage.Zh_Tw:
          return Culture.Zh_Tw;
        case nVisionWebLanguage.Sl_SI:
          return Culture.Sl_SI;
        case nVisionWebLanguage.Lv_LV:
          return Culture.Lv_LV;
        case nVisionWebLanguage.Hr_HR:
          return Culture.Hr_HR;
        // Reached for any input not listed above. The exception carries the parameter name and the
        // offending value, so the unmapped language shows up in logs.
        default:
          throw new ArgumentOutOfRangeException(nameof(language), language, null);
      }
    }
  }
}

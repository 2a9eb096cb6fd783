/*
 * Languages offered by the web interface. Each has a fixed integer value and an EnumMember string
 * in language-region form, which serializers honoring EnumMember write instead of the member name.
 */
using System.Runtime.Serialization;

namespace Tallarel.Core.Domain.Model.Utils
{
    public enum nVisionWebLanguage
    {
        /// <summary>
        /// Values run from 0 to 31 without gaps. Renumbering a member would change how every
        /// existing integer value maps back to a language.
        /// </summary>
        [EnumMember(Value = "pl-PL")] Pl = 0,

        [EnumMember(Value = "en-US")] En = 1,

        [EnumMember(Value = "bg-BG")] Bg = 2,

        [EnumMember(Value = "lt-LT")] Lt = 3,

        [EnumMember(Value = "pt-BR")] Pt = 4,

        [EnumMember(Value = "de-DE")] De = 5,

        [EnumMember(Value = "es-ES")] Es = 6,

        /// <summary>
        /// From this member on, names repeat the region, as Id_Id does for id-ID, while earlier
        /// names carry only the language.
        /// </summary>
        [EnumMember(Value = "id-ID")] Id_Id = 7,

        [EnumMember(Value = "ms-MY")] Ms_My = 8,

        [EnumMember(Value = "cs-CZ")] Cs_Cz = 9,

        [EnumMember(Value = "fr-FR")] Fr_Fr = 10,

        [EnumMember(Value = "it-IT")] It_It = 11,

        [EnumMember(Value = "hu-HU")] Hu_Hu = 12,

        [EnumMember(Value = "nl-NL")] Nl_Nl = 13,

        [EnumMember(Value = "uz-UZ")] Uz_Uz = 14,

        [EnumMember(Value = "ro-RO")] Ro_Ro = 15,

        [EnumMember(Value = "sk-SK")] Sk_Sk = 16,

        [EnumMember(Value = "sv-SE")] Sv_Se = 17,

        [EnumMember(Value = "vi-VN")] Vi_Vn = 18,

        [EnumMember(Value = "tr-TR")] Tr_Tr = 19,

        [EnumMember(Value = "el-GR")] El_Gr = 20,

        [EnumMember(Value = "ru-RU")] Ru_Ru = 21,

        [EnumMember(Value = "uk-UA")] Uk_Ua = 22,

        [EnumMember(Value = "hi-IN")] Hi_In = 23,

        [EnumMember(Value = "th-TH")] Th_Th = 24,

        [EnumMember(Value = "ko-KR")] Ko_Kr = 25,

        /// <summary>
        /// zh-CN and zh-TW share a language, so only the region part of the name tells Zh_Cn and
        /// Zh_Tw apart.
        /// </summary>
        [EnumMember(Value = "zh-CN")] Zh_Cn = 26,

        [EnumMember(Value = "ja-JP")] Ja_Jp = 27,

        [EnumMember(Value = "zh-TW")] Zh_Tw = 28,

        /// <summary>
        /// From Sl_SI on, the region part of the member name is written in upper case.
        /// </summary>
        [EnumMember(Value = "sl-SI")] Sl_SI = 29,

        [EnumMember(Value = "lv-LV")] Lv_LV = 30,

        [EnumMember(Value = "hr-HR")] Hr_HR = 31
    }
}

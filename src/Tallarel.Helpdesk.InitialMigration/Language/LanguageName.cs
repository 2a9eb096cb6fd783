/*
 * Lists the supported languages and maps each member through EnumMember to a language-region tag,
 * so a data-contract serializer writes "pl-PL" rather than "PL". The names follow no single
 * pattern: early members use a bare code, later ones use language_region, and the last three use
 * mixed case. The serialized form comes from the attribute, so renaming a member changes only
 * ToString and Enum.Parse. The 32 members carry the implicit values 0 to 31, and inserting or
 * reordering members shifts those numbers.
 */
namespace Tallarel.Helpdesk.InitialMigration.Language
{
    using System.Runtime.Serialization;

    public enum LanguageName
    {
        [EnumMember(Value = "en-US")] EN,
        [EnumMember(Value = "pl-PL")] PL,
        [EnumMember(Value = "de-DE")] DE,
        [EnumMember(Value = "es-ES")] ES,
        [EnumMember(Value = "lt-LT")] LT,
        [EnumMember(Value = "bg-BG")] BG,
        /// <summary>
        /// PT serializes as Brazilian Portuguese, "pt-BR", not "pt-PT".
        /// </summary>
        [EnumMember(Value = "pt-BR")] PT,
        [EnumMember(Value = "id-ID")] ID_ID,
        [EnumMember(Value = "ms-MY")] MS_MY,
        [EnumMember(Value = "cs-CZ")] CS_CZ,
        [EnumMember(Value = "fr-FR")] FR_FR,
        [EnumMember(Value = "it-IT")] IT_IT,
        [EnumMember(Value = "hu-HU")] HU_HU,
        [EnumMember(Value = "nl-NL")] NL_NL,
        [EnumMember(Value = "uz-UZ")] UZ_UZ,
        [EnumMember(Value = "ro-RO")] RO_RO,
        [EnumMember(Value = "sk-SK")] SK_SK,
        [EnumMember(Value = "sv-SE")] SV_SE,
        [EnumMember(Value = "vi-VN")] VI_VN,
        [EnumMember(Value = "tr-TR")] TR_TR,
        [EnumMember(Value = "el-GR")] EL_GR,
        [EnumMember(Value = "ru-RU")] RU_RU,
        [EnumMember(Value = "uk-UA")] UK_UA,
        [EnumMember(Value = "hi-IN")] HI_IN,
        [EnumMember(Value = "th-TH")] TH_TH,
        [EnumMember(Value = "ko-KR")] KO_KR,
        [EnumMember(Value = "zh-CN")] ZH_CN,
        [EnumMember(Value = "ja-JP")] JA_JP,
        [EnumMember(Value = "zh-TW")] ZH_TW,
        [EnumMember(Value = "sl-SI")] Sl_SI,
        [EnumMember(Value = "lv-LV")] Lv_LV,
        [EnumMember(Value = "hr-HR")] Hr_HR,
    }
}

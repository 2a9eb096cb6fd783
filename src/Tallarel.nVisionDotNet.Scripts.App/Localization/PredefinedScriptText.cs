/*
 * Holds the text keys for predefined scripts. Each value is identical to its constant's name.
 */
namespace Tallarel.nVisionDotNet.Scripts.App.Localization;

public class PredefinedScriptText
{
	public const string DefaultCategoryName = "DefaultCategoryName";

	public const string OnetimeScript = "OnetimeScript";
	public const string CommunityScriptTitle = "CommunityScriptTitle";
	public const string TallarelScriptTitle = "TallarelScriptTitle";

	public const string Tallarel = "Tallarel";
}

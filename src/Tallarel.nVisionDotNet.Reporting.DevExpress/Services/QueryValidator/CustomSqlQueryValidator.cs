/*
 * Accepts a custom SQL query only if it begins with WITH or a SELECT token, holds at most one
 * statement, and contains none of the blacklisted token types. The text is lowercased and trimmed
 * once, then each check runs its own DevExpress SQL scanner over it; when any check fails,
 * Validate sets the localized validation message and returns false.
 */
using DevExpress.DataAccess.ConnectionParameters;
using DevExpress.DataAccess.Localization;
using DevExpress.DataAccess.Native.Sql.SqlParser;
using DevExpress.DataAccess.Wizard.Services;
using System.Linq;

namespace Tallarel.nVisionDotNet.Reporting.DevExpress.Services.QueryValidator;

public class CustomSqlQueryValidator : ICustomQueryValidator
{
    /// <summary>
    /// Token type codes returned by CommonSqlScanner that the checks compare against.
    /// </summary>
    private const int EndOfFileToken = 0;
    private const int WhitespaceToken = 8;
    private const int SemicolonToken = 24;
    private const int SelectToken = 170;

    private static readonly int[] BlackList = [76, 112, 192, 69, 56, 27, 25, 187];

    public bool Validate(DataConnectionParametersBase connectionParameters, string sql, ref string message)
    {
        bool result = IsSqlValid(sql);
        if (!result)
        {
            message = DataAccessLocalizer.GetString(DataAccessStringId.SqlQueryValidationErrorMessage);
        }
        return result;
    }

    private static bool IsSqlValid(string sql)
    {
        // A query starting with "with" skips the first-token check but must still pass the
        // statement and blacklist checks; the && chain stops at the first check that fails.
        string sqlString = sql.ToLowerInvariant().Trim();
        return
            (sqlString.StartsWith("with") || CheckSelectStatement(sqlString)) &&
            CheckSeveralStatements(sqlString) &&
            CheckBlackList(sqlString);
    }

    private static bool CheckSelectStatement(string sql)
    {
        using var sourceReader = new global::DevExpress.CodeParser.SourceStringReader(sql);
        using var scanner = new CommonSqlScanner(sourceReader);
        var token = scanner.Scan();
        // Whitespace tokens are skipped and the first other token decides the result. An empty or
        // all-whitespace query reaches end of file and is rejected.
        while (token.Type != EndOfFileToken)
        {
            if (token.Type == WhitespaceToken)
                token = scanner.Scan();
            else
                return token.Type == SelectToken;
        }
        return false;
    }

    private static bool CheckSeveralStatements(string sql)
    {
        // Starts true and turns false after the first semicolon; from then on, any token other
        // than whitespace fails. For "select 1;" the result is true, while in "select 1; select 2"
        // the second select returns false, and a second semicolon also fails.
        bool semicolonFound = true;
        using var sourceReader = new global::DevExpress.CodeParser.SourceStringReader(sql);
        using var scanner = new CommonSqlScanner(sourceReader);
        var token = scanner.Scan();
        while (token.Type != EndOfFileToken)
        {
            if (!semicolonFound && token.Type != WhitespaceToken)
                return false;
            if (token.Type == SemicolonToken)
                semicolonFound = false;
            token = scanner.Scan();
        }
        return true;
    }

    private static bool CheckBlackList(string sql)
    {
        using var sourceReader = new global::DevExpress.CodeParser.SourceStringReader(sql);
        using var scanner = new CommonSqlScanner(sourceReader);
        var token = scanner.Scan();
        while (token.Type != EndOfFileToken)
        {
            if (BlackList.Contains(token.Type))
            {
                return false;
            }
            token = scanner.Scan();
        }
        return true;
    }
}

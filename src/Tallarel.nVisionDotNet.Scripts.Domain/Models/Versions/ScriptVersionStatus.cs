/*
 * Three version states with explicit numbers 0, 1 and 2, so each name keeps its number if members
 * are reordered.
 */
using Tallarel.nVisionDotNet.Common.Domain.Aggregates;
using Tallarel.nVisionDotNet.Common.Domain.Exceptions;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Interoperability;

namespace Tallarel.nVisionDotNet.Scripts.Domain.Models.Versions;

public enum ScriptVersionStatus
{
    Draft = 0,
    Published = 1,
    Obsolete = 2
}

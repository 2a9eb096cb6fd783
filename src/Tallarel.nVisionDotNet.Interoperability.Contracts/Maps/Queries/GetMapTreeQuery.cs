/*
 * Requests the map tree; its query interface fixes the result type to MapTreeDto.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Queries;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Maps.Models;

namespace Tallarel.nVisionDotNet.Interoperability.Contracts.Maps.Queries;

public class GetMapTreeQuery : IQuery<MapTreeDto>;

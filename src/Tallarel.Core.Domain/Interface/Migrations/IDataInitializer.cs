/*
 * Contract that initializes data given a list of migration names as strings.
 */
using System.Collections.Generic;

namespace Tallarel.Core.Domain.Interface.Migrations;

public interface IDataInitializer
{
    void Initialize(IList<string> migrations);
}

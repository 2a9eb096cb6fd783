/*
 * Contract for a startup initialization step that takes a force flag.
 */
namespace Tallarel.Core.Domain.Interface.Migrations;

public interface IStartupInitializer
{
    void Initialize(bool force);
}

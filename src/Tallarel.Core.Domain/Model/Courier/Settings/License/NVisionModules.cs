/*
 * Bit flags for licensed modules. Each member is a distinct power of two, so members combine with
 * bitwise OR.
 */
using System;

namespace Tallarel.Core.Domain.Model.Courier.Settings.License;

[Flags]
public enum NVisionModules
{
    None = 0,
    Network = 1,
    Inventory = 2,
    Users = 4,
    DataGuard = 8,
    Helpdesk = 16,
    SmartTime = 32
}

// Stand-in for the vendor tool library's login interfaces (valvivex.lib.service,
// valvivex.lib.cgmserver): ILoginInfo holds the members its callers read; the others are the
// markers LoginInfo lists.
using System;

namespace valvivex.lib.service
{
    /// <summary>The login details of a practice user.</summary>
    public interface ILoginInfo
    {
        Guid AisDbId { get; }
        int AisUserId { get; }
        string AisAuthUserId { get; }
        string ClientId { get; }
        string CompName { get; }
        string G2ExtendedInfo { get; }
        string ClientVer { get; }
    }

    public interface ILoginInfoGlobal { }

    public interface IGlobalApplicationConfiguration { }
}

namespace valvivex.lib.cgmserver
{
    public interface ICgmserverInvokerCore { }

    public interface ICgmserverInvokerCore2 { }
}

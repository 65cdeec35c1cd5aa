/*
 * Holds a single process-wide login flow: the create methods return the held flow if one exists,
 * and otherwise build, initialize and store a new one; Clean destroys and forgets it.
 */
using System;

public static class LoginFlow
{

    private static BaseLoginFlow _loginFlow;

    public static void Clean()
    {
        if (_loginFlow != null)
        {
            _loginFlow.Destroy();
            _loginFlow = null;
        }
    }

    public static T CreateCustomLoginFlow<T>(bool enableSlot = true) where T : BaseLoginFlow
    {
        if (_loginFlow != null)
        {
            // An existing flow is returned cast to T, so it must already be a T or the cast
            // throws.
            return (T)_loginFlow;
        }
        T loginFlow = Activator.CreateInstance<T>();
        InitLoginFlow(loginFlow, enableSlot);
        return loginFlow;
    }

    public static void InitLoginFlow(BaseLoginFlow loginFlow, bool enableSlot = true)
    {
        loginFlow?.Init(enableSlot);
        _loginFlow = loginFlow;
    }

    public static BaseLoginFlow CreateLoginFlow()
    {
        if (_loginFlow != null)
        {
            return _loginFlow;
        }
        BaseLoginFlow baseLoginFlow = null;
        // The automatic choice is a SteamLoginFlow, initialized with slots enabled.
        baseLoginFlow = new SteamLoginFlow();
        if (baseLoginFlow == null)
        {
            baseLoginFlow = new DefaultLoginFlow();
        }
        InitLoginFlow(baseLoginFlow);
        return baseLoginFlow;
    }

    public static BaseLoginFlow SmartLoginFlow => CreateLoginFlow();

    public static BaseLoginFlow CurrentLoginFlow => _loginFlow;
}

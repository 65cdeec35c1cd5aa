/*
 * Redemption result codes. 200 means success, and the errors run without a gap from 1100 to 1111,
 * so casting an integer that is not listed gives an unnamed value.
 */
using UnityEngine;

/// <summary>
/// 兑换码的错误码定义
/// </summary>
public enum CDKeyState {
    SUCCESS = 200,
    PARAMETER_ERROR = 1100,
    UNIQUECODEUSED_ERROR = 1101,
    MAXEXCHANGEREACHED_ERROR = 1102,
    CHECKREMAININGFAILED_ERROR = 1103,
    INSUFFICIENTREMAINING_ERROR = 1104,
    GIFTCODECLOSED_ERROR = 1105,
    BEFORESTARTTIME_ERROR = 1106,
    EXPIRED_ERROR = 1107,
    GIFTDISTRIBUTIONFAILED_ERROR = 1108,
    INVALIDGIFTCODE_ERROR = 1109,
    SAMETYPEEXCHANGED_ERROR = 1110,
    LOCKFAILED_ERROR = 1111,
}

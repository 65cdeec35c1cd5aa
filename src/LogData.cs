/*
 * One captured log entry, with every part stored as a string.
 */
using UnityEngine;
public struct LogData
{
    public string time;
    public string type;
    public string message;
    public string stackTrace;
}

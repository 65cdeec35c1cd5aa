/*
 * Shapes a settings reply: code and message strings, plus data holding the project and general
 * settings.
 */
using System;

using UnityEngine;

public class AntiSettingResponse
{
    public string code;
    public string message;
    public AntiSettingJsonData data;
}
[Serializable]
public class AntiSettingJsonData
{
    public AntiProjectSettingData projectSettingData;
    public AntiGeneralSettingData generalSettingData;
}

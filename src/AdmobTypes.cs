using System;

/// <summary>
/// The ad network that AdmobComponent sends each button to.
/// </summary>
public enum CurrentAdmobType
{
    GoogleAdmob,
    FaceBookAdmob
}

/// <summary>
/// The base view's discount videos, one bit a technology.
/// </summary>
[Flags]
public enum BaseUpgradeAdmob
{
    None = 0,
    Null = 0,
    Skill0 = 1,
    Skill1 = 2,
    Skill2 = 4
}

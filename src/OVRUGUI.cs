using UnityEngine;

#pragma warning disable 618
/// <summary>
/// Warning 618 for obsolete members is silenced around this class only.
/// </summary>
public class OVRUGUI {}
#pragma warning restore 618

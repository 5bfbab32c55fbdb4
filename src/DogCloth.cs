using UnityEngine;

/// <summary>
/// Outfit asset: a body texture and a sleeve texture that are used on both sleeves.
/// </summary>
[CreateAssetMenu(fileName ="New Cloth", menuName ="DogCloth/New Cloth")]
public class DogCloth : ScriptableObject
{
    /// <summary>
    /// 衣服
    /// </summary>
    public Texture2D cloth;
    /// <summary>
    /// 袖子
    /// </summary>
    public Texture2D sleeve;
}

/*
 * Serializable character definition holding name, id, lock state, skeleton kind, symbol category,
 * sprite index within a collection, animated prefab, multiline description and body data. Amperage
 * and skeleton data are hidden from the inspector.
 */
using UnityEngine;

[System.Serializable]
public struct Character
{
    public enum SkeletonType
    {
        None,
        Human,
        Fish,
        Head
    }
    public enum LockType
    {
        Locked,
        Open
    }
    public enum SymbolType
    {
        Human,
        Robot,
        Fish,
        Wizard,
        Animal,
        Bird
    }
    public string name;
    public string id;
    public LockType lockType; // lock unlock
    public SkeletonType bodyType; // part body
    public SymbolType symbolType; // label
    public int spriteInCollection;

    public GameObject animatedPrefub;
    [Multiline]
    public string descript;
    public PlayerBody body;
    [HideInInspector]
    public PlayerAmperage amperage;
    [HideInInspector]
    public PlayerSkeleton skeleton;

}

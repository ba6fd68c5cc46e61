/*
 * Lists ten damage types, Blunt 0 through Spirit 7, then Chop 8 and Pickaxe 9.
 */
namespace PassiveTree
{
    public enum DmgType { Blunt, Slash, Pierce, Fire, Frost, Lightning, Poison, Spirit, Chop, Pickaxe }
}

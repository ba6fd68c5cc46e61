/*
 * Lists eight damage types, Blunt 0 through Spirit 7.
 */
namespace PassiveTree
{
    public enum DmgType { Blunt, Slash, Pierce, Fire, Frost, Lightning, Poison, Spirit }
}

/*
 * Namespaces Game.Data and Game.StaticData that the scripts import. GameDefine is the static
 * holder MoveBox imports with using static; no script reads a member of it yet.
 */
namespace Game.Data
{
}

namespace Game.StaticData
{
    public static class GameDefine
    {
    }
}

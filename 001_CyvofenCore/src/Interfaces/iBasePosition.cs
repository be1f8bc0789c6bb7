/*
 * Library position identified by id, holding one grid point.
 */
using Cyvofen.Core.Graphic;

namespace Cyvofen.Core.Interfaces
{
    public interface iBasePosition : IBaseIdObject
    {
        GridPoint Value { get; }
    }
}

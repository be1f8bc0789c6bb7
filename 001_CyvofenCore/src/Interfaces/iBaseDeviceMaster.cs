/*
 * Master device description listing its resources, each with a ResourceType and quantity.
 */
namespace Cyvofen.Core.Interfaces
{
    public interface iBaseDeviceMaster
    {
        iBaseResources[] Resources { get;}
    }
}

/*
 * Sets coder options from parallel arrays of property ids and values.
 */
namespace Cyvofen.Core.SevenZip
{
  public interface ISetCoderProperties 
  {
    void SetCoderProperties(CoderPropID[] propIDs, object[] properties); 
  }
}

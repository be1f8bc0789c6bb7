/*
 * Reports coding progress as input and output sizes, both long.
 */
namespace Cyvofen.Core.SevenZip
{
  public interface ICodeProgress
  {
    void SetProgress(long inSize, long outSize);
  }
}

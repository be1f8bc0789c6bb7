/*
 * Configures a decoder from a byte array of properties.
 */
namespace Cyvofen.Core.SevenZip
{
  public interface ISetDecoderProperties
  {
    void SetDecoderProperties(byte[] properties);
  }
}

/*
 * Carries a boolean option tied to a bit number and serializes it by appending its fields to a
 * shared option stream, after the bytes that the base option writes.
 */
using System;
using System.Text;
using System.IO;

namespace Cyvofen.Fmsc.Modules
{
  [Serializable]
  public class ModulOptionDezimalInBool : ModulOption
  {
    private bool _Default;
    /// <summary>
    /// Stored and written as given; nothing checks it against a bit range.
    /// </summary>
    private UInt32 _BitNummer;
    private bool _Value;

    #region Properties

    public bool Default
    {
      get { return _Default; }
      set { _Default = value; }
    }

    public UInt32 BitNummer
    {
      get { return _BitNummer; }
      set { _BitNummer = value; }
    }

    public bool Value
    {
      get { return _Value; }
      set { _Value = value; }
    }

    #endregion

    public ModulOptionDezimalInBool(bool _Default, bool _Value,
      UInt32 _BitNummer, UInt32 _ZielInput)
      : base(_ZielInput)
    {
      this._Default = _Default;
      this._Value = _Value;
      this._BitNummer = _BitNummer;
    }

    /// <summary>
    /// Erzeugt aus den Werten dieser Klasse eine Folge von Bytes und schreibt diese 
    /// hintenangestellt in den übergebenen Stream _AllObjects.
    /// </summary>
    /// <param name="_AllObjects">Stream der alle Optionen enthält</param>
    public override void AddToStream(Stream _AllObjects)
    {
      // The base bytes come first. Default and Value follow as one byte each, then BitNummer as
      // four bytes in platform byte order, so six bytes follow the base part.
      base.AddToStream(_AllObjects);
      byte[] byteArray = BitConverter.GetBytes(_Default);
      _AllObjects.Write(byteArray, 0, byteArray.Length);
      byteArray = BitConverter.GetBytes(_Value);
      _AllObjects.Write(byteArray, 0, byteArray.Length);
      byteArray = BitConverter.GetBytes(_BitNummer);
      _AllObjects.Write(byteArray, 0, byteArray.Length);
    }
  }
}

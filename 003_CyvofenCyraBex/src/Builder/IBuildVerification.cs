using Cyvofen.CyraBex.Modules;
using Cyvofen.Core.Interfaces.Enums;

namespace Cyvofen.CyraBex.Builder
{
   /// <summary>
   /// Interface für die VerificationBuilderklassen, leitet sich von IBuild ab
   /// </summary>
   public interface IBuildVerification : Cyvofen.Core.Interfaces.IBuild
   {
      /// <summary>Eigenschaft für das Verificationdatenmodul</summary>
      VerificationProjectDataModul Modul_VerificationProjectDataModul { get; }
   }


}

using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.VerificationProjectInterfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces.Get;
using Cyvofen.Core.Interfaces.ProjectInterfaces.Undo;

namespace Cyvofen.CyraBex.VerificationProject
{
   /// <summary>
   /// Stellt eine Minimale Stub Implementation von der Klasse VerificationProject dar
   /// </summary>
   public partial class VerificationProjectStubTemplate : IVerificationProject
   {
   }
}

/*
 * A combination project combines verification, update, disposal and core data contracts with a
 * settable owning main project and a base combination object.
 */
using System;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Fmsc.Projects.Interfaces;
using Cyvofen.Core.Interfaces;
using Cyvofen.Fmsc.Projects.Get;

namespace Cyvofen.Fmsc.Projects
{
    public interface ICombinationProject : IProjectWithVerification, iProject, iUpdateData, IDisposable, ICombinationCore, IProjectCore, IHaveVerificationCombination
    {
        IMainProject Owner { get; set; }

        iBaseObject BaseCombination { get; }        
    }
}

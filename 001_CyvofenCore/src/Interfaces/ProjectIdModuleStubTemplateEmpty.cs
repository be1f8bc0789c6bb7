/*
 * Test-double base for IProjectIdModule whose only member, ProjectHash, throws until overridden.
 */
namespace Cyvofen.Core.Interfaces
{
	using System;
	public class ProjectIdModuleStubTemplateEmpty : IProjectIdModule
	{
		public virtual byte[] ProjectHash
		{
			get { throw new NotImplementedException(); } 
		}
	}

}

/*
 * Provides an IApplicationConfig whose every member throws NotImplementedException; all members
 * are virtual, so a test double can subclass it and override only what a test touches.
 */
namespace Cyvofen.Core.ApplicationConfiguration
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	public class AppConfigStubTemplateEmpty : IApplicationConfig
	{
		public virtual List<Entry> Entrys
		{
			get { throw new NotImplementedException(); } 
		}
		
		public virtual string File
		{
			get { throw new NotImplementedException(); } 
			set { throw new NotImplementedException(); } 
		}
		
		public virtual void Save()
		{
			throw new NotImplementedException(); 
		}
		
		public virtual void Serialize(Stream stream)
		{
			throw new NotImplementedException(); 
		}
	}

}

using NUnit.Framework;


using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Graphic;
using Cyvofen.Core.Errorhandling;

using Cyvofen.Fmsc.BaseObjects;

namespace Cyvofen.Fmsc.Graphic.Layout
{
	/// <summary>
	/// An empty template class; it adds no members of its own.
	/// </summary>
	public class BaseLayoutStubTemplateEmpty : iBaseLayout
    {
    }
}

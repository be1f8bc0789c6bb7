/*
 * Shows a WPF control bound to the given iFastSwitchOffElement view model. It sets the view model
 * as DataContext, loads the XAML, then passes the control to AutoMessageWpfWindow.SetText.
 */
using System.Collections.Generic; using System;
using System.Windows;
using System.Windows.Controls;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Message;
using Cyvofen.Fmsc.Projects.Get;
using Cyvofen.Fmsc.Projects;
using Cyvofen.Fmsc.Projects.Data;

namespace Cyvofen.Fmsc.Devices.InitData.UserInput.FastSwitchOff
{
	/// <summary>
	/// Interaction logic for FastSwitchOffElement.xaml
	/// </summary>
	public partial class FastSwitchOffElement : UserControl
	{
		public FastSwitchOffElement(iFastSwitchOffElement vm)
		{
			// The DataContext is assigned before InitializeComponent, so the loaded bindings
			// resolve against vm straight away.
			this.DataContext = vm;
			this.InitializeComponent();

			// When Messages.Global is null, SetText is skipped.
			if (Messages.Global != null)
			{
				AutoMessageWpfWindow.SetText(this, Messages.Global);
			}
		}
	}
}

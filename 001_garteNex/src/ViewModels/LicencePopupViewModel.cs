/*
 * Supplies the licence text for a licence popup as a single settable string property with no
 * change notification.
 */
using System;
using System.Runtime.CompilerServices;

namespace garteNex.ViewModels
{
    public class LicencePopupViewModel
    {
		public string licence { get; set; } = "Copyright © 2011-"+DateTime.Now.Year.ToString()+" - Example Lighting Co " +
			"\n" +
			"garteNex is free.You don’t have to pay for it, and you can use it any way you want.If you simply want to install and use this software,"+
			" you only need to be aware of the disclaimer conditions in the licence, which are set out below."+
			" \n\n" +
			" NO WARRANTY " +
			"\n\n" +
			"Because the programme is licenced free of charge, there is no warranty for the programme, to the extent permitted by the applicable law." +
			"Except when otherwise stated in writing the copyright holders and/or other parties provide the programme “as is” without warranty of any kind, " +
			"either expressed or implied, including, but not limited to, the implied warranties of merchantability and fitness for a particular purpose." +
			"The entire risk as to the quality and performance of the programme is with you.Should the programme prove defective you assume the cost of all " +
			"necessary servicing, repair or correction." +
			"In no event unless required by applicable law or agreed to in writing will any copyright holder, or any other party who may modify and/or " +
			"redistribute the programme as permitted above, be liable to you for damages, including any general, special, incidental or consequential damages " +
			"arising out of the use or inability to use the programme(including but not limited to the loss of data or data being rendered inaccurate or losses " +
			"sustained by you or third parties or a failure of the programme to operate with any other programmes), even if such holder or other party has been " +
			"advised of the possibility of such damages.";
		
	}
}

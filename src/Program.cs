/*
 * Starts the app on a single-threaded apartment thread and runs the six-slot combat editor window
 * until it closes.
 */
using System;
using System.Windows.Forms;
namespace Pal3_StoryEditor
{
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.Run(new Form3());
		}
	}
}

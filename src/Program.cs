/*
 * Entry point: the ledger runs only when the login dialog closes with OK.
 */
using System;
using System.Windows.Forms;

namespace MyDBApp
{
	static class Program
	{
		//先登录，通过后打开收支表
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			if (new 登录().ShowDialog() == DialogResult.OK)
			{
				Application.Run(new 收支明细());
			}
		}
	}
}

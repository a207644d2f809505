/*
 * Runs the program's Main by reflection and drives its login dialog. A wrong password shows one
 * message and keeps the dialog, while the right one opens the ledger, which a timer closes so Main
 * returns.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace MyDBApp.Tests
{
	public class LoginTests : Ui
	{
		private static Action<Form> LogIn(string user, string password)
		{
			return login =>
			{
				Field<TextBox>(login, "textUser").Text = user;
				Field<TextBox>(login, "textPwd").Text = password;
				Field<Button>(login, "btnLogin").PerformClick();
			};
		}

		[Fact]
		public void WrongPasswordStaysOnLoginAndRightOneOpensLedgerAsThatUser()
		{
			// Cleared first, so the asserts below prove the login set them.
			sqlAccess.userid = sqlAccess.usertype = "";
			Form ledger = null;
			Timer closer = new Timer { Interval = 50 };
			closer.Tick += delegate
			{
				foreach (Form open in Application.OpenForms)
				{
					if (open is 收支明细) ledger = open;
				}
				if (ledger != null) ledger.Close();
			};
			closer.Start();
			MethodInfo main = typeof(收支明细).Assembly.GetType("MyDBApp.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
			List<string> seen = Answering(() => main.Invoke(null, null), LogIn("admin", "wrong"), Press(DialogResult.OK), LogIn("admin", "admin"));
			closer.Dispose();

			// The login caption appears twice because Ui records a modal form each time it comes
			// back on top after the message closes.
			Assert.Equal(new[] { "登录", "提示", "登录" }, seen);
			Assert.Equal("收支表", ledger.Text);
			Assert.Equal("1", sqlAccess.userid);
			Assert.Equal("√", sqlAccess.usertype);
			Assert.Equal("admin", sqlAccess.textUser);
		}
	}
}

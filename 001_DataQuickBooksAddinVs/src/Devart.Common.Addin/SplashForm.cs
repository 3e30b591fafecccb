/*
 * Builds the whole About or splash layout in code: a bold title, edition and version details with
 * the runtime and OS versions, and a link to the product site.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace Devart.Common.Addin
{
	// The About box of a product (with splash = true, a borderless splash that closes on a click).
	internal class SplashForm : Form
	{
		public SplashForm(string product, string version, string url, string editionText, bool splash)
		{
			Text = "About dotConnect for " + product;
			StartPosition = FormStartPosition.CenterScreen;
			ShowInTaskbar = false;
			MaximizeBox = false;
			MinimizeBox = false;
			// A splash has no border or title bar, so it closes only by the click handlers below.
			FormBorderStyle = splash ? FormBorderStyle.None : FormBorderStyle.FixedDialog;
			ClientSize = new Size(380, 170);

			Label title = new Label { Text = "dotConnect for " + product, Font = new Font(Font.FontFamily, 14f, FontStyle.Bold), Location = new Point(16, 14), AutoSize = true };
			Label details = new Label
			{
				Text = string.Format("{0}, version {1}\r\n.NET Framework {2}, {3}", editionText, version, System.Environment.Version, System.Environment.OSVersion),
				Location = new Point(18, 50),
				AutoSize = true
			};
			LinkLabel link = new LinkLabel { Text = url, Location = new Point(18, 92), AutoSize = true };
			// The link opens the URL in the default handler; in splash mode clicking it does not
			// close the form.
			link.LinkClicked += (s, e) => Process.Start(url);
			Controls.AddRange(new Control[] { title, details, link });

			// In splash mode clicks on the form, title or details close it.
			if (splash)
				foreach (Control control in new Control[] { this, title, details })
					control.Click += (s, e) => Close();
			else
			{
				// The OK button is both Accept and Cancel button, so Enter and Escape both close
				// the box with DialogResult.OK.
				Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(290, 132) };
				Controls.Add(ok);
				AcceptButton = ok;
				CancelButton = ok;
			}
		}
	}
}

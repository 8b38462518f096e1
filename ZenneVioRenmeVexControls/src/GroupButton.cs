/*
 * Keeps a group of BitmapButtons in which only one is Active at a time. A click on a registered
 * button makes it the active one, while Active and ActiveOnce set the choice from code. A button
 * chosen through Active blocks the next click on any other button.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZenneVio.RenmeVex.Controls
{
	public class GroupButton
	{
		List<BitmapButton> _buttonList = new List<BitmapButton>();

		BitmapButton _lastSet = null;

		BitmapButton _activeBtn = null;


		public GroupButton()
		{

		}
		public BitmapButton ActiveButton
		{
			get { return _activeBtn; }
		}

		public void AddButton(BitmapButton btn)
		{
			_buttonList.Add(btn);
			btn.Click += new EventHandler(btn_Click);
		}

		public void Active(BitmapButton btn)
		{
			if (btn == null)
				return;
			foreach (BitmapButton b in _buttonList)
			{
				b.Active = b.Equals(btn);
			}

			_lastSet = btn;
			_activeBtn = btn;
		}


		/// <summary>
		/// Unlike Active, this leaves ActiveButton and _lastSet unchanged.
		/// </summary>
		public void ActiveOnce(BitmapButton btn)
		{
			if (btn == null)
				return;
			foreach (BitmapButton b in _buttonList)
			{
				b.Active = b.Equals(btn);
			}
		}


		private void btn_Click(object sender, EventArgs e)
		{
			// For example, after Active(A), a click on B only clears _lastSet, and B becomes
			// active on its next click.
			if (_lastSet != null && !_lastSet.Equals(sender))
			{
				_lastSet = null;
				return;
			}

			foreach (BitmapButton b in _buttonList)
			{
				if (b.Equals(sender))
				{
					b.Active = true;
					_activeBtn = b;
				}
				else
					b.Active = false;
			}
		}
	}
}

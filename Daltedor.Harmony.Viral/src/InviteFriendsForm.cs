/*
 * Shows a borderless dialog of invite channels, each drawn as an image. Clicking one, or pressing
 * Enter on it, hands the choice to the IInviteFriendsForms object and closes the form. In
 * automatic-reminder mode the cancel button is hidden and a reminder list takes its place; picking
 * an entry stores the next popup time and closes the form. Hovering over or focusing an image
 * swaps it for an "_on" resource, found by the control's name, and plays a sound.
 */
using System;
using System.Collections.Generic;
using DevComponents.DotNetBar;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing.Imaging;
using Daltedor.Harmony.Viral.Properties;
using DevComponents.DotNetBar.Controls;
using Daltedor.Utils;
using System.Media;
using log4net;

namespace Daltedor.Harmony.Viral
{
    public partial class InviteFriendsForm : BiDiForm
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public InviteFriendsForm()
        {
            InitializeComponent();
        }

        private readonly IInviteFriendsForms _inviteFriendsForms;
        private readonly bool _isAutomaticReminder;

        /// <summary>
        /// Chains to this() so InitializeComponent builds the controls before the fields are set.
        /// The parameterless constructor leaves _inviteFriendsForms null, so the click and reminder
        /// handlers need this one.
        /// </summary>
        internal InviteFriendsForm(bool isAutomaticReminder, IInviteFriendsForms inviteFriendsForms)
            : this()
        {
            _isAutomaticReminder = isAutomaticReminder;
            _inviteFriendsForms = inviteFriendsForms;
        }

        #region Events

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // The cancel button and the reminder controls are mutually exclusive: reminder mode
            // shows only the list, and normal mode shows only the button.
            btnCancel.Visible = !_isAutomaticReminder;
            lblReminder.Visible = _isAutomaticReminder;
            cboReminder.Visible = _isAutomaticReminder;

            controlBoundsAnimator1.StepSize = 6.0;
            controlBoundsAnimator1.Intervall = 4;
            controlBoundsAnimator1.AnimateHeight = false;

            // Each item's Tag carries the NextPopupTime value that
            // cboReminder_SelectedIndexChanged casts back. No item is selected here, so the
            // handler runs only once the user picks one.
            cboReminder.Items.Add(new DevComponents.Editors.ComboItem() { Text = DisplayStrings.Reminder_NextTime, Tag = NextPopupTime.NextOutlookStartup });
            cboReminder.Items.Add(new DevComponents.Editors.ComboItem() { Text = DisplayStrings.Reminder_Tomorrow, Tag = NextPopupTime.Tommorow });
            cboReminder.Items.Add(new DevComponents.Editors.ComboItem() { Text = DisplayStrings.Reminder_InAWeek, Tag = NextPopupTime.NextWeek });

            // AnimateOpening only calls Show; the animator configured above is not started.
            AnimateOpening();
        }

        private void AnimateClosing()
        {
            this.Close();
        }

        private void AnimateOpening()
        {
            this.Show();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            AnimateClosing();
        }

        private void cboReminder_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedItem is null when the selection is cleared, so nothing is stored and the
            // form stays open.
            DevComponents.Editors.ComboItem item = (DevComponents.Editors.ComboItem)cboReminder.SelectedItem;
            if (item == null)
            {
                return;
            }

            NextPopupTime reminder = (NextPopupTime)item.Tag;
            _inviteFriendsForms.SetNextPopupTime(reminder);

            AnimateClosing();
        }

        private void controlBoundsAnimator1_AnimationFinished(object sender, EventArgs e)
        {
            try
            {
                // PlaySync blocks the UI thread until the sound ends. A playback failure is logged
                // and does not stop the close check below.
                using (SoundPlayer sp = new SoundPlayer(Resources.sound))
                {
                    sp.PlaySync();
                }
            }
            catch(Exception ex)
            {
                Log.Warn("Failed to play sound", ex);
            }

            // Closes only if the animation shrank the form. The designer gives both bounds a
            // height of 360, so with those values this does not close.
            if (this.controlBoundsAnimator1.StartBounds.Height > this.controlBoundsAnimator1.EndBounds.Height)
            {
                this.Close();
            }
        }

        private void imgOutlook_Click(object sender, EventArgs e)
        {
            _inviteFriendsForms.ShowInviteOutlookFriends();
            AnimateClosing();
        }

        private void pictureBox_Click(object sender, EventArgs e)
        {
            // Drops the three-letter "img" prefix and lowercases, e.g. "imgGoogleplus" becomes
            // "googleplus".
            string networkName = (((Control)sender).Name).Substring(3).ToLower();

            _inviteFriendsForms.ShowInviteExternalFriends(networkName);
            AnimateClosing();
        }

        private void pictureBox_MouseEnter(object sender, EventArgs e)
        {
            ReflectionImage image = (ReflectionImage)sender;

            // The resource key is the control name without its prefix plus "_on", e.g.
            // "imgTwitter" gives "twitter_on". Enter is also wired here, so keyboard focus
            // highlights the image too.
            image.Image = (System.Drawing.Image)Resources.ResourceManager.GetObject(((Control)image).Name.Remove(0, 3).ToLower() + "_on");

            try
            {
                using (SoundPlayer sp = new SoundPlayer(Resources.sound1))
                {
                    sp.PlaySync();
                }
            }
            catch(Exception ex)
            {
                Log.Warn("Failed to play sound", ex);
            }
        }

        private void pictureBox_MouseLeave(object sender, EventArgs e)
        {
            ReflectionImage image = (ReflectionImage)sender;
            // Restores the plain image, e.g. "imgLinkedIn" loads "linkedin".
            image.Image = (System.Drawing.Image)Resources.ResourceManager.GetObject(((Control)image).Name.Remove(0, 3).ToLower());
        }

        private void pictureBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // '\r' is the Enter key, so Enter follows the same path as a click.
            if (e.KeyChar == '\r') pictureBox_Click(sender, e);
        }

        private void imgOutlook_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r') imgOutlook_Click(sender, e);
        }
        #endregion
    }
}

/*
 * Settings dialog that edits the login, the Min/Max interval pairs, the blocked-URL filter and the
 * phone filtering held in a shared AppSession configuration. On Load, SetCfg copies Session.Cfg
 * into the controls, and then SdhInit is raised so later edits to the phone format or phone
 * initials rebuild the preview label through SetFilterPhoneInitial. The phone format, the initials
 * and the save-only-with-phone checkbox are written into Session.Cfg as they change. The other
 * fields are copied only when btnOK_Click finishes without an exception. Reset loads a new
 * AppSettings into the controls without replacing the Session.Cfg object.
 */
using Sunny.UI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Obsalin
{
    public partial class FrmAlroRenSetting : UIEditForm
    {
        private AppSession Session;
        /// <summary>
        /// Stays false until Load has filled the controls, so the change events that SetCfg raises
        /// do not rebuild the phone preview from half-loaded values.
        /// </summary>
        private bool SdhInit = false;

        private System.ComponentModel.IContainer components = null;

        private Sunny.UI.UITabControl Tab1;
        private TabPage TabOptions;
        private TabPage TabFilters;
        private Sunny.UI.UITextBox FilterUrls;
        private Sunny.UI.UILabel LblFilterUrls;
        private Sunny.UI.UILabel LblSecond1;
        private Sunny.UI.UITextBox IntervalListMin;
        private Sunny.UI.UILabel LblIntervalList;
        private Sunny.UI.UILabel LblIntervalListTo;
        private Sunny.UI.UITextBox IntervalListMax;
        private Sunny.UI.UILabel LblIntervalNextPageTo;
        private Sunny.UI.UITextBox IntervalNextPageMax;
        private Sunny.UI.UILabel LblSecond2;
        private Sunny.UI.UITextBox IntervalNextPageMin;
        private Sunny.UI.UILabel LblIntervalNextPage;
        private Sunny.UI.UILabel LblIntervalDetailTo;
        private Sunny.UI.UITextBox IntervalDetailMax;
        private Sunny.UI.UILabel LblSecond3;
        private Sunny.UI.UITextBox IntervalDetailMin;
        private Sunny.UI.UILabel LblIntervalDetail;
        private Sunny.UI.UISymbolButton BtnReset;
        private Sunny.UI.UITextBox Password;
        private UILabel LblPassword;
        private Sunny.UI.UITextBox Username;
        private UILabel LblUsername;
        private Sunny.UI.UILabel LblLogin;
        private Sunny.UI.UILabel LblInterval;
        private Sunny.UI.UILabel LblOptions;
        private Sunny.UI.UICheckBox IsSaveOnlyHasPhone;
        private Sunny.UI.UILabel FilterPhoneInitialInfo;
        private Sunny.UI.UITextBox FilterPhoneInitial;
        private Sunny.UI.UILabel LblPhoneFormat;
        private Sunny.UI.UILabel LblFilterPhoneInitial;
        private Sunny.UI.UIComboBox PhoneFormat;

        public FrmAlroRenSetting(AppSession session)
        {
            InitializeComponent();
            Session = session;
            // The tab pages take the form's back color so they match it.
            TabOptions.BackColor = BackColor;
            TabFilters.BackColor = BackColor;
            // Registers the form in App.TranslateForms and then applies the current translation at
            // once.
            App.TranslateForms.Add(this);
            TranslateForm();
        }

        private void PhoneFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Runs on every selection change, including the ones SetCfg causes, so the chosen
            // format reaches Session.Cfg before OK is pressed.
            Session.Cfg.PhoneFormat = PhoneFormat.Text;
            if (SdhInit) SetFilterPhoneInitial();
        }

        private void FrmAlroRenSetting_Load(object sender, EventArgs e)
        {
            // The controls are filled first, and only then is the flag raised and the preview
            // built once from the loaded values.
            SetCfg(Session.Cfg);
            SdhInit = true;
            SetFilterPhoneInitial();
        }

        private void BtnReset_Click(object sender, EventArgs e)
        {
            // A new AppSettings supplies the default values. After Load, the change events this
            // raises also write the phone format, the initials and the checkbox into Session.Cfg.
            AppSettings cfg = new AppSettings();
            SetCfg(cfg);
        }

        private void IsSaveOnlyHasPhone_CheckedChanged(object sender, EventArgs e)
        {
            Session.Cfg.IsSaveOnlyHasPhone = IsSaveOnlyHasPhone.Checked;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Records how far the method got (0, 2 or 3), so the debug log shows which stage
            // threw.
            int step = 0;
            try
            {
                Session.Cfg.PhoneFormat = PhoneFormat.Text;
                Session.Cfg.FilterPhoneInitial = FilterPhoneInitial.Text;
                step = 2;
                // Empty interval boxes are set to "0" in the controls themselves, so
                // Convert.ToInt32 below has a number to parse.
                if (IntervalListMin.Text == "") IntervalListMin.Text = "0";
                if (IntervalListMax.Text == "") IntervalListMax.Text = "0";
                if (IntervalNextPageMin.Text == "") IntervalNextPageMin.Text = "0";
                if (IntervalNextPageMax.Text == "") IntervalNextPageMax.Text = "0";
                if (IntervalDetailMin.Text == "") IntervalDetailMin.Text = "0";
                if (IntervalDetailMax.Text == "") IntervalDetailMax.Text = "0";
                // Only one trailing semicolon is dropped, so "a;b;;" becomes "a;b;".
                if (FilterUrls.Text.Right(1) == ";") FilterUrls.Text = FilterUrls.Text.Left(FilterUrls.Text.Length - 1);
                step = 3;

                Session.Cfg.Username = Username.Text;
                // The password is kept in Session.Cfg only in its EncryptRSA form.
                Session.Cfg.Password = Password.Text.EncryptRSA("");
                Session.Cfg.IsSaveOnlyHasPhone = IsSaveOnlyHasPhone.Checked;
                // Text that is not an integer makes Convert.ToInt32 throw. The catch then shows
                // the message and leaves DialogResult unset, while the fields assigned earlier in
                // this block keep their new values.
                Session.Cfg.IntervalListMin = Convert.ToInt32(IntervalListMin.Text);
                Session.Cfg.IntervalListMax = Convert.ToInt32(IntervalListMax.Text);
                Session.Cfg.IntervalNextPageMin = Convert.ToInt32(IntervalNextPageMin.Text);
                Session.Cfg.IntervalNextPageMax = Convert.ToInt32(IntervalNextPageMax.Text);
                Session.Cfg.IntervalDetailMin = Convert.ToInt32(IntervalDetailMin.Text);
                Session.Cfg.IntervalDetailMax = Convert.ToInt32(IntervalDetailMax.Text);
                Session.Cfg.FilterUrls = FilterUrls.Text;
                // LastUpdate is stamped only after every conversion has succeeded.
                Session.LastUpdate = DateTime.Now;
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                App.Debug($"btnOK_Click step=[{step}],{ex.Message}", "AlroRen_Error");
                this.ExMsgBoxShow(ex.Message);
            }
        }

        private void FilterPhoneInitial_TextChanged(object sender, EventArgs e)
        {
            if (SdhInit) SetFilterPhoneInitial();
        }

        public void SetCfg(AppSettings cfg)
        {
            Username.Text = cfg.Username;
            // Cleared first so that a missing stored password leaves the box empty instead of
            // keeping the earlier text; a stored password is decrypted into it below.
            Password.Text = "";
            FilterPhoneInitial.Text = cfg.FilterPhoneInitial;
            // Setting the index raises PhoneFormat_SelectedIndexChanged, which writes the combo's
            // text into Session.Cfg even when cfg is a reset default.
            PhoneFormat.SelectedIndex = PhoneFormat.FindStringExact(cfg.PhoneFormat);
            if (string.IsNullOrEmpty(cfg.Password) == false) Password.Text = cfg.Password.DecryptRSA("");
            IsSaveOnlyHasPhone.Checked = cfg.IsSaveOnlyHasPhone;
            IntervalListMin.Text = cfg.IntervalListMin.ToString();
            IntervalListMax.Text = cfg.IntervalListMax.ToString();
            IntervalNextPageMin.Text = cfg.IntervalNextPageMin.ToString();
            IntervalNextPageMax.Text = cfg.IntervalNextPageMax.ToString();
            IntervalDetailMin.Text = cfg.IntervalDetailMin.ToString();
            IntervalDetailMax.Text = cfg.IntervalDetailMax.ToString();
            FilterUrls.Text = cfg.FilterUrls;
        }

        public void TranslateForm()
        {
            // Every caption is read from BaseConfig<Translations>.Current, so calling this again
            // after the translation changes refreshes them.
            Translations tr = BaseConfig<Translations>.Current;
            Text = tr.Options;
            TabOptions.Text = tr.Options;
            TabFilters.Text = tr.Filters;
            LblLogin.Text = tr.Login;
            LblUsername.Text = tr.Username;
            LblPassword.Text = tr.Password;
            LblOptions.Text = tr.Options;
            IsSaveOnlyHasPhone.Text = tr.IsSaveOnlyHasPhone;
            LblInterval.Text = tr.Interval;
            LblIntervalList.Text = tr.GetList;
            LblIntervalNextPage.Text = tr.NextPage;
            LblIntervalDetail.Text = tr.GetDetail;
            LblSecond1.Text = tr.Seconds;
            LblSecond2.Text = tr.Seconds;
            LblSecond3.Text = tr.Seconds;
            LblFilterUrls.Text = tr.FilterBlockedUrls;
            BtnReset.Text = tr.ResetDefault;
        }

        public void SetFilterPhoneInitial()
        {
            string newPhoneFormat = "";
            try
            {
                // Any "__" the user typed is removed first, because each entry gets "__" appended
                // below.
                FilterPhoneInitial.Text = FilterPhoneInitial.Text.Replace("__", "");
                Session.Cfg.FilterPhoneInitial = FilterPhoneInitial.Text;
                if (!string.IsNullOrEmpty(PhoneFormat.Text) && !string.IsNullOrEmpty(FilterPhoneInitial.Text))
                {
                    // For example, if GetBetween yields "X" from the phone format and the initials
                    // are "1,5", the entries are "X1__" and "X5__", joined as "X1__|X5__". An
                    // empty entry from ",," or a trailing comma still yields "X__".
                    string startPhoneFormat = PhoneFormat.Text.GetBetween("{", "}");
                    List<string> FilterPhoneInitialLetters = new List<string>();
                    foreach (string letter in FilterPhoneInitial.Text.Split(",", StringSplitOptions.None))
                    {
                        FilterPhoneInitialLetters.Add($"{startPhoneFormat}{letter}__");
                    }
                    newPhoneFormat = string.Join("|", FilterPhoneInitialLetters);
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged. Since the join is the last step, newPhoneFormat is still
                // "" here and the label shows only the comma and the translated text.
                App.Debug("SetFilterPhoneInitial_Error=[" + ex.Message, "ㅸㅏㅏㅒㅏ");
            }
            // When either input is empty, the label also starts with a bare comma.
            FilterPhoneInitialInfo.Text = newPhoneFormat + "," + BaseConfig<Translations>.Current.PhoneInitial;
        }

        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit Dispose call, not when called from a
            // finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

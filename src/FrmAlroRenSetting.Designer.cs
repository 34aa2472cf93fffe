using System.Windows.Forms;

namespace Obsalin
{
    public partial class FrmAlroRenSetting
    {
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            Tab1 = new Sunny.UI.UITabControl();
            TabOptions = new System.Windows.Forms.TabPage();
            TabFilters = new System.Windows.Forms.TabPage();
            LblLogin = new Sunny.UI.UILabel();
            LblUsername = new Sunny.UI.UILabel();
            Username = new Sunny.UI.UITextBox();
            LblPassword = new Sunny.UI.UILabel();
            Password = new Sunny.UI.UITextBox();
            LblOptions = new Sunny.UI.UILabel();
            IsSaveOnlyHasPhone = new Sunny.UI.UICheckBox();
            LblPhoneFormat = new Sunny.UI.UILabel();
            PhoneFormat = new Sunny.UI.UIComboBox();
            LblFilterPhoneInitial = new Sunny.UI.UILabel();
            FilterPhoneInitial = new Sunny.UI.UITextBox();
            FilterPhoneInitialInfo = new Sunny.UI.UILabel();
            LblInterval = new Sunny.UI.UILabel();
            LblIntervalList = new Sunny.UI.UILabel();
            IntervalListMin = new Sunny.UI.UITextBox();
            LblIntervalListTo = new Sunny.UI.UILabel();
            IntervalListMax = new Sunny.UI.UITextBox();
            LblSecond1 = new Sunny.UI.UILabel();
            LblIntervalNextPage = new Sunny.UI.UILabel();
            IntervalNextPageMin = new Sunny.UI.UITextBox();
            LblIntervalNextPageTo = new Sunny.UI.UILabel();
            IntervalNextPageMax = new Sunny.UI.UITextBox();
            LblSecond2 = new Sunny.UI.UILabel();
            LblIntervalDetail = new Sunny.UI.UILabel();
            IntervalDetailMin = new Sunny.UI.UITextBox();
            LblIntervalDetailTo = new Sunny.UI.UILabel();
            IntervalDetailMax = new Sunny.UI.UITextBox();
            LblSecond3 = new Sunny.UI.UILabel();
            BtnReset = new Sunny.UI.UISymbolButton();
            LblFilterUrls = new Sunny.UI.UILabel();
            FilterUrls = new Sunny.UI.UITextBox();
            Tab1.SuspendLayout();
            TabOptions.SuspendLayout();
            TabFilters.SuspendLayout();
            SuspendLayout();
            // 
            // Tab1
            // 
            Tab1.Controls.Add(TabOptions);
            Tab1.Controls.Add(TabFilters);
            Tab1.Dock = System.Windows.Forms.DockStyle.Fill;
            Tab1.Name = "Tab1";
            Tab1.SelectedIndex = 0;
            Tab1.Style = Sunny.UI.UIStyle.Colorful;
            Tab1.TabIndex = 0;
            // 
            // TabOptions
            // 
            TabOptions.Controls.Add(LblLogin);
            TabOptions.Controls.Add(LblUsername);
            TabOptions.Controls.Add(Username);
            TabOptions.Controls.Add(LblPassword);
            TabOptions.Controls.Add(Password);
            TabOptions.Controls.Add(LblOptions);
            TabOptions.Controls.Add(IsSaveOnlyHasPhone);
            TabOptions.Controls.Add(LblPhoneFormat);
            TabOptions.Controls.Add(PhoneFormat);
            TabOptions.Controls.Add(LblFilterPhoneInitial);
            TabOptions.Controls.Add(FilterPhoneInitial);
            TabOptions.Controls.Add(FilterPhoneInitialInfo);
            TabOptions.Controls.Add(LblInterval);
            TabOptions.Controls.Add(LblIntervalList);
            TabOptions.Controls.Add(IntervalListMin);
            TabOptions.Controls.Add(LblIntervalListTo);
            TabOptions.Controls.Add(IntervalListMax);
            TabOptions.Controls.Add(LblSecond1);
            TabOptions.Controls.Add(LblIntervalNextPage);
            TabOptions.Controls.Add(IntervalNextPageMin);
            TabOptions.Controls.Add(LblIntervalNextPageTo);
            TabOptions.Controls.Add(IntervalNextPageMax);
            TabOptions.Controls.Add(LblSecond2);
            TabOptions.Controls.Add(LblIntervalDetail);
            TabOptions.Controls.Add(IntervalDetailMin);
            TabOptions.Controls.Add(LblIntervalDetailTo);
            TabOptions.Controls.Add(IntervalDetailMax);
            TabOptions.Controls.Add(LblSecond3);
            TabOptions.Controls.Add(BtnReset);
            TabOptions.Name = "TabOptions";
            TabOptions.TabIndex = 0;
            TabOptions.Text = "Options";
            // 
            // TabFilters
            // 
            TabFilters.Controls.Add(LblFilterUrls);
            TabFilters.Controls.Add(FilterUrls);
            TabFilters.Name = "TabFilters";
            TabFilters.TabIndex = 1;
            TabFilters.Text = "Filters";
            // 
            // LblLogin
            // 
            LblLogin.Location = new System.Drawing.Point(15, 12);
            LblLogin.Name = "LblLogin";
            LblLogin.Size = new System.Drawing.Size(200, 23);
            LblLogin.Style = Sunny.UI.UIStyle.Colorful;
            LblLogin.TabIndex = 0;
            LblLogin.Text = "Login";
            // 
            // LblUsername
            // 
            LblUsername.Location = new System.Drawing.Point(15, 45);
            LblUsername.Name = "LblUsername";
            LblUsername.Size = new System.Drawing.Size(150, 23);
            LblUsername.Style = Sunny.UI.UIStyle.Colorful;
            LblUsername.TabIndex = 1;
            LblUsername.Text = "Username";
            // 
            // Username
            // 
            Username.Location = new System.Drawing.Point(170, 43);
            Username.Name = "Username";
            Username.Size = new System.Drawing.Size(250, 29);
            Username.Style = Sunny.UI.UIStyle.Colorful;
            Username.TabIndex = 2;
            // 
            // LblPassword
            // 
            LblPassword.Location = new System.Drawing.Point(15, 80);
            LblPassword.Name = "LblPassword";
            LblPassword.Size = new System.Drawing.Size(150, 23);
            LblPassword.Style = Sunny.UI.UIStyle.Colorful;
            LblPassword.TabIndex = 3;
            LblPassword.Text = "Password";
            // 
            // Password
            // 
            Password.Location = new System.Drawing.Point(170, 78);
            Password.Name = "Password";
            Password.Size = new System.Drawing.Size(250, 29);
            Password.Style = Sunny.UI.UIStyle.Colorful;
            Password.TabIndex = 4;
            Password.PasswordChar = '*';
            // 
            // LblOptions
            // 
            LblOptions.Location = new System.Drawing.Point(15, 118);
            LblOptions.Name = "LblOptions";
            LblOptions.Size = new System.Drawing.Size(200, 23);
            LblOptions.Style = Sunny.UI.UIStyle.Colorful;
            LblOptions.TabIndex = 5;
            LblOptions.Text = "Options";
            // 
            // IsSaveOnlyHasPhone
            // 
            IsSaveOnlyHasPhone.Location = new System.Drawing.Point(15, 148);
            IsSaveOnlyHasPhone.Name = "IsSaveOnlyHasPhone";
            IsSaveOnlyHasPhone.Size = new System.Drawing.Size(420, 23);
            IsSaveOnlyHasPhone.Style = Sunny.UI.UIStyle.Colorful;
            IsSaveOnlyHasPhone.TabIndex = 6;
            IsSaveOnlyHasPhone.Text = "Save only results with a phone number";
            IsSaveOnlyHasPhone.CheckedChanged += IsSaveOnlyHasPhone_CheckedChanged;
            // 
            // LblPhoneFormat
            // 
            LblPhoneFormat.Location = new System.Drawing.Point(15, 183);
            LblPhoneFormat.Name = "LblPhoneFormat";
            LblPhoneFormat.Size = new System.Drawing.Size(150, 23);
            LblPhoneFormat.Style = Sunny.UI.UIStyle.Colorful;
            LblPhoneFormat.TabIndex = 7;
            LblPhoneFormat.Text = "Phone format";
            // 
            // PhoneFormat
            // 
            PhoneFormat.Location = new System.Drawing.Point(170, 181);
            PhoneFormat.Name = "PhoneFormat";
            PhoneFormat.Size = new System.Drawing.Size(250, 29);
            PhoneFormat.Style = Sunny.UI.UIStyle.Colorful;
            PhoneFormat.TabIndex = 8;
            PhoneFormat.DropDownStyle = Sunny.UI.UIDropDownStyle.DropDownList;
            PhoneFormat.Items.AddRange(new object[] { "Indonesia {62}", "Malaysia {60}", "Singapore {65}", "United Kingdom {44}", "United States {1}" });
            PhoneFormat.SelectedIndexChanged += PhoneFormat_SelectedIndexChanged;
            // 
            // LblFilterPhoneInitial
            // 
            LblFilterPhoneInitial.Location = new System.Drawing.Point(15, 218);
            LblFilterPhoneInitial.Name = "LblFilterPhoneInitial";
            LblFilterPhoneInitial.Size = new System.Drawing.Size(150, 23);
            LblFilterPhoneInitial.Style = Sunny.UI.UIStyle.Colorful;
            LblFilterPhoneInitial.TabIndex = 9;
            LblFilterPhoneInitial.Text = "Phone initials";
            // 
            // FilterPhoneInitial
            // 
            FilterPhoneInitial.Location = new System.Drawing.Point(170, 216);
            FilterPhoneInitial.Name = "FilterPhoneInitial";
            FilterPhoneInitial.Size = new System.Drawing.Size(250, 29);
            FilterPhoneInitial.Style = Sunny.UI.UIStyle.Colorful;
            FilterPhoneInitial.TabIndex = 10;
            FilterPhoneInitial.TextChanged += FilterPhoneInitial_TextChanged;
            // 
            // FilterPhoneInitialInfo
            // 
            FilterPhoneInitialInfo.Location = new System.Drawing.Point(170, 250);
            FilterPhoneInitialInfo.Name = "FilterPhoneInitialInfo";
            FilterPhoneInitialInfo.Size = new System.Drawing.Size(420, 23);
            FilterPhoneInitialInfo.Style = Sunny.UI.UIStyle.Colorful;
            FilterPhoneInitialInfo.TabIndex = 11;
            FilterPhoneInitialInfo.Text = "";
            // 
            // LblInterval
            // 
            LblInterval.Location = new System.Drawing.Point(15, 285);
            LblInterval.Name = "LblInterval";
            LblInterval.Size = new System.Drawing.Size(200, 23);
            LblInterval.Style = Sunny.UI.UIStyle.Colorful;
            LblInterval.TabIndex = 12;
            LblInterval.Text = "Interval";
            // 
            // LblIntervalList
            // 
            LblIntervalList.Location = new System.Drawing.Point(15, 320);
            LblIntervalList.Name = "LblIntervalList";
            LblIntervalList.Size = new System.Drawing.Size(150, 23);
            LblIntervalList.Style = Sunny.UI.UIStyle.Colorful;
            LblIntervalList.TabIndex = 13;
            LblIntervalList.Text = "";
            // 
            // IntervalListMin
            // 
            IntervalListMin.Location = new System.Drawing.Point(170, 318);
            IntervalListMin.Name = "IntervalListMin";
            IntervalListMin.Size = new System.Drawing.Size(60, 29);
            IntervalListMin.Style = Sunny.UI.UIStyle.Colorful;
            IntervalListMin.TabIndex = 14;
            // 
            // LblIntervalListTo
            // 
            LblIntervalListTo.Location = new System.Drawing.Point(235, 320);
            LblIntervalListTo.Name = "LblIntervalListTo";
            LblIntervalListTo.Size = new System.Drawing.Size(20, 23);
            LblIntervalListTo.Style = Sunny.UI.UIStyle.Colorful;
            LblIntervalListTo.TabIndex = 15;
            LblIntervalListTo.Text = "-";
            // 
            // IntervalListMax
            // 
            IntervalListMax.Location = new System.Drawing.Point(260, 318);
            IntervalListMax.Name = "IntervalListMax";
            IntervalListMax.Size = new System.Drawing.Size(60, 29);
            IntervalListMax.Style = Sunny.UI.UIStyle.Colorful;
            IntervalListMax.TabIndex = 16;
            // 
            // LblSecond1
            // 
            LblSecond1.Location = new System.Drawing.Point(330, 320);
            LblSecond1.Name = "LblSecond1";
            LblSecond1.Size = new System.Drawing.Size(100, 23);
            LblSecond1.Style = Sunny.UI.UIStyle.Colorful;
            LblSecond1.TabIndex = 17;
            LblSecond1.Text = "seconds";
            // 
            // LblIntervalNextPage
            // 
            LblIntervalNextPage.Location = new System.Drawing.Point(15, 355);
            LblIntervalNextPage.Name = "LblIntervalNextPage";
            LblIntervalNextPage.Size = new System.Drawing.Size(150, 23);
            LblIntervalNextPage.Style = Sunny.UI.UIStyle.Colorful;
            LblIntervalNextPage.TabIndex = 18;
            LblIntervalNextPage.Text = "";
            // 
            // IntervalNextPageMin
            // 
            IntervalNextPageMin.Location = new System.Drawing.Point(170, 353);
            IntervalNextPageMin.Name = "IntervalNextPageMin";
            IntervalNextPageMin.Size = new System.Drawing.Size(60, 29);
            IntervalNextPageMin.Style = Sunny.UI.UIStyle.Colorful;
            IntervalNextPageMin.TabIndex = 19;
            // 
            // LblIntervalNextPageTo
            // 
            LblIntervalNextPageTo.Location = new System.Drawing.Point(235, 355);
            LblIntervalNextPageTo.Name = "LblIntervalNextPageTo";
            LblIntervalNextPageTo.Size = new System.Drawing.Size(20, 23);
            LblIntervalNextPageTo.Style = Sunny.UI.UIStyle.Colorful;
            LblIntervalNextPageTo.TabIndex = 20;
            LblIntervalNextPageTo.Text = "-";
            // 
            // IntervalNextPageMax
            // 
            IntervalNextPageMax.Location = new System.Drawing.Point(260, 353);
            IntervalNextPageMax.Name = "IntervalNextPageMax";
            IntervalNextPageMax.Size = new System.Drawing.Size(60, 29);
            IntervalNextPageMax.Style = Sunny.UI.UIStyle.Colorful;
            IntervalNextPageMax.TabIndex = 21;
            // 
            // LblSecond2
            // 
            LblSecond2.Location = new System.Drawing.Point(330, 355);
            LblSecond2.Name = "LblSecond2";
            LblSecond2.Size = new System.Drawing.Size(100, 23);
            LblSecond2.Style = Sunny.UI.UIStyle.Colorful;
            LblSecond2.TabIndex = 22;
            LblSecond2.Text = "seconds";
            // 
            // LblIntervalDetail
            // 
            LblIntervalDetail.Location = new System.Drawing.Point(15, 390);
            LblIntervalDetail.Name = "LblIntervalDetail";
            LblIntervalDetail.Size = new System.Drawing.Size(150, 23);
            LblIntervalDetail.Style = Sunny.UI.UIStyle.Colorful;
            LblIntervalDetail.TabIndex = 23;
            LblIntervalDetail.Text = "";
            // 
            // IntervalDetailMin
            // 
            IntervalDetailMin.Location = new System.Drawing.Point(170, 388);
            IntervalDetailMin.Name = "IntervalDetailMin";
            IntervalDetailMin.Size = new System.Drawing.Size(60, 29);
            IntervalDetailMin.Style = Sunny.UI.UIStyle.Colorful;
            IntervalDetailMin.TabIndex = 24;
            // 
            // LblIntervalDetailTo
            // 
            LblIntervalDetailTo.Location = new System.Drawing.Point(235, 390);
            LblIntervalDetailTo.Name = "LblIntervalDetailTo";
            LblIntervalDetailTo.Size = new System.Drawing.Size(20, 23);
            LblIntervalDetailTo.Style = Sunny.UI.UIStyle.Colorful;
            LblIntervalDetailTo.TabIndex = 25;
            LblIntervalDetailTo.Text = "-";
            // 
            // IntervalDetailMax
            // 
            IntervalDetailMax.Location = new System.Drawing.Point(260, 388);
            IntervalDetailMax.Name = "IntervalDetailMax";
            IntervalDetailMax.Size = new System.Drawing.Size(60, 29);
            IntervalDetailMax.Style = Sunny.UI.UIStyle.Colorful;
            IntervalDetailMax.TabIndex = 26;
            // 
            // LblSecond3
            // 
            LblSecond3.Location = new System.Drawing.Point(330, 390);
            LblSecond3.Name = "LblSecond3";
            LblSecond3.Size = new System.Drawing.Size(100, 23);
            LblSecond3.Style = Sunny.UI.UIStyle.Colorful;
            LblSecond3.TabIndex = 27;
            LblSecond3.Text = "seconds";
            // 
            // BtnReset
            // 
            BtnReset.Location = new System.Drawing.Point(15, 428);
            BtnReset.Name = "BtnReset";
            BtnReset.Size = new System.Drawing.Size(160, 33);
            BtnReset.Style = Sunny.UI.UIStyle.Colorful;
            BtnReset.TabIndex = 28;
            BtnReset.Text = "Reset default";
            BtnReset.Click += BtnReset_Click;
            // 
            // LblFilterUrls
            // 
            LblFilterUrls.Location = new System.Drawing.Point(15, 12);
            LblFilterUrls.Name = "LblFilterUrls";
            LblFilterUrls.Size = new System.Drawing.Size(400, 23);
            LblFilterUrls.Style = Sunny.UI.UIStyle.Colorful;
            LblFilterUrls.TabIndex = 29;
            LblFilterUrls.Text = "Blocked URLs";
            // 
            // FilterUrls
            // 
            FilterUrls.Location = new System.Drawing.Point(15, 45);
            FilterUrls.Name = "FilterUrls";
            FilterUrls.Size = new System.Drawing.Size(580, 380);
            FilterUrls.Style = Sunny.UI.UIStyle.Colorful;
            FilterUrls.TabIndex = 30;
            FilterUrls.Multiline = true;
            // 
            // FrmAlroRenSetting
            // 
            ClientSize = new System.Drawing.Size(620, 560);
            Controls.Add(Tab1);
            Name = "FrmAlroRenSetting";
            Text = "Options";
            ButtonOkClick += btnOK_Click;
            Load += FrmAlroRenSetting_Load;
            Tab1.ResumeLayout(false);
            TabOptions.ResumeLayout(false);
            TabOptions.PerformLayout();
            TabFilters.ResumeLayout(false);
            TabFilters.PerformLayout();
            ResumeLayout(false);
        }
    }
}

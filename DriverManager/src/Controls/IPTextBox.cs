/*
 * A user control pairing a text box with a status image. Every text change copies the text into
 * FIPAddress and checks it as a dotted IPv4 address, storing the outcome in IPisGood and showing
 * image 0 when valid or image 1 when not.
 */
using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Net;
using System.Net.Sockets;

namespace DriverManager.Controls
{
    public partial class IPTextBox : UserControl
    {
        public bool ShowValidationImages { get; set; }

        private string FIPAddress;
        public bool IPisGood;

        public string IPAddress
        {
            get { return FIPAddress; }
            // Setting ipBox.Text validates through TextChanged only when the text actually
            // changes, so the direct call makes validation run even for an unchanged value.
            set { FIPAddress = value; ipBox.Text = value; PerformValidation(); }
        }

        public IPTextBox()
        {
            InitializeComponent();
            ipBox.Text = "";
            FIPAddress = "";
            IPisGood = false;
            ShowValidationImages = true;
        }

        public TextBox InnerEdit()
        {
            return ipBox;
        }

        public PictureBox InnerImage()
        {
            return validationImage;
        }
    
        private void PerformValidation()
        {
            bool validate = true;
            try
            {
                validate = System.Text.RegularExpressions.Regex.IsMatch(FIPAddress, @"^((25[0-5]|2[0-4][0-9]|[0-1]?[0-9]?[0-9])\.){3}(25[0-5]|2[0-4][0-9]|[0-1]?[0-9]?[0-9])$");
                IPisGood = validate;
            }
            finally
            {
                if (!validate)
                {
                    if (ShowValidationImages)
                        validationImage.Image = validationImages.Images[1];
                }
                else
                {
                    if (ShowValidationImages)
                        validationImage.Image = validationImages.Images[0];
                }

                // With images turned off the picture is cleared whatever the result.
                if (!ShowValidationImages)
                    validationImage.Image = null;
            }
        }

        private void ipBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            
        }

        private void ipBox_TextChanged(object sender, EventArgs e)
        {
            FIPAddress = ipBox.Text;

            PerformValidation();
        }
    }
}

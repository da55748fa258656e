/*
 * Fills the form's list box, once the form loads, with one "KEY = value" line for each setting
 * ClsConfig reads, or with a single notice when the read reports failure.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace LanmeNia
{
    public partial class frmBelmeRixService : Form
    {
        public frmBelmeRixService()
        {
            InitializeComponent();
        }

        private void frmBelmeRixService_Load(object sender, EventArgs e)
        {
            // ConfigList is only enumerated after ConfigReadFile returns true, so the list shows
            // the result of this read.
            if (ClsConfig.ConfigReadFile())
            {
                foreach (DictionaryEntry setting in ClsConfig.ConfigList)
                {
                    lstConfig.Items.Add(setting.Key + " = " + setting.Value);
                }
            }
            else
            {
                lstConfig.Items.Add("C:\\BelmeRix\\advrxconfig.txt was not found or holds no setting.");
            }
        }
    }
}

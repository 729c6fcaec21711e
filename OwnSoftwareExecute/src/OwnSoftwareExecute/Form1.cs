using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;

namespace OwnSoftwareExecute
{
	/// <summary>
	/// Form1
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		/* Extra variable */
		private AxJaldaNex.AxSVIPSDK svipSDK;
		private bool bCopyCheckOK;

		private System.ComponentModel.Container components = null;

		public Form1()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			bCopyCheckOK = false;

			string ChassiID = "";
			try 
			{
				ChassiID = svipSDK.GetChassiId();
			}
			catch (Exception e)
			{
				MessageBox.Show("Ixrano SDK Error\r\n" + e.Message);
			}

			long lChassiID = 0;

			try
			{
				lChassiID = Int64.Parse(ChassiID);
			}
			catch (Exception) 
			{
                lChassiID = 0;
			}
			/* Get extra information from the registry */
			RegistryKey nro_key;
			string nRegistrationNumber;
			try
			{
				nro_key = Registry.LocalMachine.OpenSubKey("Software\\Zentatix\\FleetDVD", true);
				nRegistrationNumber = (string)nro_key.GetValue("RegistrationNumber");
				nro_key.Close();
			}
			catch (Exception) 
			{
				nRegistrationNumber = "0";
			}

			long lReg = 0;

			try
			{
				lReg = Int64.Parse(nRegistrationNumber);
			}
			catch (Exception) 
			{
				lReg = 0;
			}

			if (VeryAdvancedCopyProtectionCheck(lChassiID) == lReg)
			{
				bCopyCheckOK = true;
			}
			else 
			{
				bCopyCheckOK = false;
				MessageBox.Show("The Registration Key is Not valid on this computer!\r\n" +
					"Please contact Zentatix AB for a Valid Key.\r\n\n" +
					"support@dvdvendor.example", 
					"Warning - Serial Number Check", MessageBoxButtons.OK);
			} 

			if (ChassiID.CompareTo("Not Available") == 0)
			{
				bCopyCheckOK = true;
			}
		} // public Form1()

		/// <summary>
		/// Dispose of resources that are used by the Form!
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for the designer.
		/// Do not edit the content of this method with the code
		/// generator.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Form1));
			this.svipSDK = new AxJaldaNex.AxSVIPSDK();
			((System.ComponentModel.ISupportInitialize)(this.svipSDK)).BeginInit();
			this.SuspendLayout();
			// 
			// svipSDK
			// 
			this.svipSDK.Enabled = true;
			this.svipSDK.Location = new System.Drawing.Point(24, 16);
			this.svipSDK.Name = "svipSDK";
			this.svipSDK.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("svipSDK.OcxState")));
			this.svipSDK.Size = new System.Drawing.Size(80, 128);
			this.svipSDK.TabIndex = 0;
			this.svipSDK.TabStop = false;
			// 
			// Form1
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(128, 142);
			this.Controls.Add(this.svipSDK);
			this.Enabled = false;
			this.Name = "Form1";
			this.Text = "Form1";
			this.Load += new System.EventHandler(this.Form1_Load);
			((System.ComponentModel.ISupportInitialize)(this.svipSDK)).EndInit();
			this.ResumeLayout(false);

		} // private void InitializeComponent()

		private long VeryAdvancedCopyProtectionCheck(long nChassiID)
		{
			return ((((nChassiID + 42) << 6) % 157679) * 1002003) + nChassiID;
		}

		private bool GetCopyProtectionCheckStatus()
		{
			return bCopyCheckOK;
		}

		[STAThread]
		static void Main() 
		{
			try
			{
				Form1 aid = new Form1();
				if (aid.GetCopyProtectionCheckStatus())
				{
					/* Here the real work goes on executing */
					new Executor();
				} 
			} 
			catch(Exception e)
			{
				MessageBox.Show("Error in function main" + "\r\n" +
					e.Message);
			} // catch(Exception e)
		} // static void Main() 

		private void Form1_Load(object sender, System.EventArgs e)
		{
		} // private void Form1_Load(object sender, System.EventArgs e)
	} // public class Form1 : System.Windows.Forms.Form
} // namespace OwnSoftwareExecute

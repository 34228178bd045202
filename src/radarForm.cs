/*
 * Shows a radar image for a US sector picked in a combo box. The fetch button turns the selected
 * sector name into an image path with Construct_URL, enlarges the window so the picture box can be
 * seen, and hands the path to the picture box, which loads it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace WeatherFetcher
{
	/// <summary>
	/// Summary description for radarForm.
	/// </summary>
	public class radarForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button getRadar;
		/// <summary>
		/// Its twelve names must match the strings tested in Construct_URL exactly; a name typed or
		/// edited in the box maps to nothing.
		/// </summary>
		private System.Windows.Forms.ComboBox sectorBox;
		private System.Windows.Forms.PictureBox radarImage;
		private System.ComponentModel.IContainer components = null;

		private const string URL_base = "http://radar.weather.gov/ridge/Conus/RadarImg/";
		private const string URL_end = ".gif";
		private const string URL = "";

		public radarForm()
		{
			InitializeComponent();
		}

		// Create URL based on user's selection of sector
		private string Construct_URL() 
		{
			// create URL
			string URLaddon = "";
			// Text that matches none of the names leaves URLaddon empty, so the result is the base
			// followed directly by the extension.
			if (sectorBox.Text == "Pacific Northwest")
				URLaddon = "pacnorthwest";
			else if (sectorBox.Text == "Northern Rockies")
				URLaddon = "northrockies";
			else if (sectorBox.Text == "Upper Mississippi Valley")
				URLaddon = "uppermissvly";
			else if (sectorBox.Text == "Great Lakes")
				URLaddon = "centgrtlakes";
			else if (sectorBox.Text == "Northeast")
				URLaddon = "northeast";
			else if (sectorBox.Text == "Pacific Southwest")
				URLaddon = "pacsouthwest";
			else if (sectorBox.Text == "Southern Rockies")
				URLaddon = "southrockies";
			else if (sectorBox.Text == "Southern Plains")
				URLaddon = "southplains";
			else if (sectorBox.Text == "Southern Mississippi Valley")
				URLaddon = "southmissvly";
			else if (sectorBox.Text == "South East")
				URLaddon = "southeast";
			else if (sectorBox.Text == "Alaska")
				URLaddon = "alaska";
			else if (sectorBox.Text == "Hawaii")
				URLaddon = "hawaii";

			return URL_base + URLaddon + URL_end;
		}

		private void getRadar_Click(object sender, System.EventArgs e)
		{
			// The form starts with a 600x32 client area that shows only the controls strip; the
			// larger size exposes the 600x571 picture box below it. Empty text skips the resize
			// but still sets the image location.
			if (sectorBox.Text != "")
			{
                //increase size of window
                Form.ActiveForm.Size = new System.Drawing.Size(606, 637);
			}

			//load image
			radarImage.ImageLocation = Construct_URL();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(radarForm));
            this.getRadar = new System.Windows.Forms.Button();
            this.sectorBox = new System.Windows.Forms.ComboBox();
            this.radarImage = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.radarImage)).BeginInit();
            this.SuspendLayout();
            // 
            // getRadar
            // 
            this.getRadar.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.getRadar.Location = new System.Drawing.Point(5, 5);
            this.getRadar.Name = "getRadar";
            this.getRadar.Size = new System.Drawing.Size(75, 23);
            this.getRadar.TabIndex = 0;
            this.getRadar.Text = "Fetch Radar";
            this.getRadar.UseVisualStyleBackColor = true;
            this.getRadar.Click += new System.EventHandler(this.getRadar_Click);
            // 
            // sectorBox
            // 
            this.sectorBox.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.sectorBox.FormattingEnabled = true;
            this.sectorBox.Items.AddRange(new object[] {
            "Pacific Northwest",
            "Northern Rockies",
            "Upper Mississippi Valley",
            "Great Lakes",
            "Northeast",
            "Pacific Southwest",
            "Southern Rockies",
            "Southern Plains",
            "Southern Mississippi Valley",
            "South East",
            "Alaska",
            "Hawaii"});
            this.sectorBox.Location = new System.Drawing.Point(86, 7);
            this.sectorBox.Name = "sectorBox";
            this.sectorBox.Size = new System.Drawing.Size(161, 21);
            this.sectorBox.TabIndex = 1;
            // 
            // radarImage
            // 
            this.radarImage.InitialImage = ((System.Drawing.Image)(resources.GetObject("radarImage.InitialImage")));
            this.radarImage.Location = new System.Drawing.Point(0, 34);
            this.radarImage.Name = "radarImage";
            this.radarImage.Size = new System.Drawing.Size(600, 571);
            this.radarImage.TabIndex = 2;
            this.radarImage.TabStop = false;
            // 
            // radarForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(600, 32);
            this.Controls.Add(this.radarImage);
            this.Controls.Add(this.sectorBox);
            this.Controls.Add(this.getRadar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "radarForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "US Radar";
            ((System.ComponentModel.ISupportInitialize)(this.radarImage)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
	}
}

/*
 * Fetches a weather RSS feed for a US zip code or UK city and shows its first forecast and the
 * channel title in two labels. A click on the fetch button, or Enter in the text box, clears old
 * output. ShowOutput then calls GetRssNode, which builds the query with GetUrl_US or GetUrl_UK
 * from the radio buttons and loads the XML. Web and XML exceptions, and feeds with no items, are
 * reported on the text box. Switching country empties the input, picks the matching unit and shows
 * the radar button only for the US.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;

namespace WeatherFetcher
{
    public class Form1 : System.Windows.Forms.Form
    {
        private System.Windows.Forms.GroupBox InputArea;
        private System.Windows.Forms.TextBox zipCodeBox;
        private System.Windows.Forms.Button getWeather;
        private System.Windows.Forms.Label zipCodeLbl;
        private System.Windows.Forms.Label titleLbl;
        private System.Windows.Forms.Label forecastLbl;
        /// <summary>
        /// US and UK share panel1, so checking one unchecks the other; the two degree buttons share
        /// panel2 the same way.
        /// </summary>
        private System.Windows.Forms.RadioButton UKrb;
        private System.Windows.Forms.RadioButton USrb;
        /// <summary>
        /// Shows messages beside zipCodeBox; ClearFields wipes them before each fetch.
        /// </summary>
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.RadioButton dCrb;
        private System.Windows.Forms.RadioButton dFrb;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button radarButton;
		private System.ComponentModel.IContainer components = null;

		//Base URL
		private const string URI_Base = "http://www.rssweather.com/rss.php?";

		//Fixed strings
		private const string URI_degrees = "hwvUT=";
		private const string URI_US = "&country=us&zipcode=";
		private const string URI_UK = "&country=gb&place=";

        public Form1()
        {
            InitializeComponent();
        }

		//Clear Form Fields
        private void ClearFields()
		{
			titleLbl.Text = "";
			forecastLbl.Text = "";
			errorProvider1.Clear();
		}
		
		//Get the URL 
		private string GetUrl_US()
		{
			//grab user of degrees option
			string userDegrees;
			// Any state other than °F checked yields C. For example, °C checked with 12345 gives
			// the base, the degrees key, C, the US part, then 12345.
			if (dFrb.Checked == true) {userDegrees = "F";}
			else {userDegrees = "C";}

			//grab user's zip code, escaped for the query
			string zipCode = Uri.EscapeDataString(zipCodeBox.Text);

			//return formatted URI
			return URI_Base + URI_degrees + userDegrees + URI_US + zipCode;
		}

		//Get the URL 
		private string GetUrl_UK()
		{
			//grab user of degrees option
			string userDegrees;
			// Reads the same button pair as the US path, tested from the °C side, so both paths
			// send the unit that is checked.
			if (dCrb.Checked == true) {userDegrees = "C";}
			else {userDegrees = "F";}

			//grab user's city
			string city = zipCodeBox.Text;
			// Escaped for the query: spaces become %20, and & or # stay part of the city.
			city = Uri.EscapeDataString(city);

			//return formatted URI
			return URI_Base + URI_degrees + userDegrees + URI_UK + city;
		}
		
		//Get the RSS Node
		//Returns: the rss node (and it's child nodes) 
		//from the XML file
		private XmlNode GetRssNode()
		{
			// If neither country is checked, nothing is loaded, the document has no children and
			// null is returned. Load throws for unreachable or unparsable feeds, and
			// getWeather_Click catches those.
			XmlDocument xmlDoc = new XmlDocument();

			//load the feed
			if (USrb.Checked == true)
			{
				xmlDoc.Load(GetUrl_US());
			}
			if (UKrb.Checked == true)
			{
				xmlDoc.Load(GetUrl_UK());
			}

			//loop through children childnodes
			for(int i = 0; i < xmlDoc.ChildNodes.Count; i++)
			{
				//get to the rss node
				if (xmlDoc.ChildNodes[i].Name == "rss")
				{
					//return this node if found
					return xmlDoc.ChildNodes[i];
				}
			}
			//return null if nothing found
			return null;
		}
		
		//Show the Output
		private void ShowOutput() 
		{
			//get a list of all the channel/item nodes
			XmlNodeList items = null;
			// GetRssNode returns null when the document has no top-level "rss" element; then
			// nothing is shown.
			if ((items = GetRssNode()?.SelectNodes("channel/item")) != null)
			{
				// A feed with no channel/item nodes is taken to mean the entered place was not
				// recognised.
				if (items.Count > 0)
				{
					//node to store the current node
					XmlNode currentNode = null;

					//find the main forecast
					if ((currentNode = items.Item(0).SelectSingleNode("description")) != null)
					{
						//put the forecast in the forecast label box
						forecastLbl.Text = "Forecast: " + currentNode.InnerText;

						//get the title of the page
						XmlNodeList channelNode = GetRssNode().SelectNodes("channel");
						// GetRssNode is called again here, so the feed is loaded a second time
						// before the title is read.
						XmlNode titleNode = channelNode.Item(0).SelectSingleNode("title");
						
						//put the title text in the title text box
						titleLbl.Text = titleNode.InnerText;
					}
				}
				else
				{
					if (UKrb.Checked == true)
					{
						errorProvider1.SetError(zipCodeBox, "Sorry, Invalid City");						
					}
					else
					{	
						errorProvider1.SetError(zipCodeBox, "Sorry, Invalid Zip Code");
					}
				}
			}
		}

		private void getWeather_Click(object sender, System.EventArgs e)
		{
			ClearFields();
			// A feed that can't be fetched or read is reported beside the box.
			try
			{
				ShowOutput();
			}
			catch (Exception ex) when (ex is System.Net.WebException || ex is XmlException)
			{
				errorProvider1.SetError(zipCodeBox, ex.Message);
			}
		}

		private void radarButton_Click(object sender, System.EventArgs e)
		{
			//show the radar form
			radarForm radarForm = new radarForm();
            radarForm.Show();
		}

		/// <summary>
		/// Wired only to USrb, whose state changes on every switch between the countries; the
		/// branch reads UKrb to pick the mode.
		/// </summary>
		private void USrb_CheckedChanged(object sender, System.EventArgs e)
		{
			if (UKrb.Checked == true)
			{
				zipCodeLbl.Text = "UK City:";
				ClearFields();
				// Emptying the box keeps text typed for one country out of the other's query;
				// checking dCrb unchecks dFrb through panel2.
				zipCodeBox.Text = "";
				//switch to celcius
				dCrb.Checked = true;
				//make radar button invisible
				radarButton.Visible = false;
			}
			else 
			{
				zipCodeLbl.Text = "US Zip Code:";
				ClearFields();
				zipCodeBox.Text = "";
				//switch to fahrenheit
				dFrb.Checked = true;
				//make radar button visible
				radarButton.Visible = true;
			}
		}
        private void zipCodeBox_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter runs the same path as the fetch button, including its exception handling.
            if (e.KeyCode == Keys.Return) getWeather.PerformClick();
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.InputArea = new System.Windows.Forms.GroupBox();
            this.radarButton = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.dFrb = new System.Windows.Forms.RadioButton();
            this.dCrb = new System.Windows.Forms.RadioButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.USrb = new System.Windows.Forms.RadioButton();
            this.UKrb = new System.Windows.Forms.RadioButton();
            this.getWeather = new System.Windows.Forms.Button();
            this.zipCodeLbl = new System.Windows.Forms.Label();
            this.zipCodeBox = new System.Windows.Forms.TextBox();
            this.titleLbl = new System.Windows.Forms.Label();
            this.forecastLbl = new System.Windows.Forms.Label();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.InputArea.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // InputArea
            // 
            this.InputArea.Controls.Add(this.radarButton);
            this.InputArea.Controls.Add(this.panel2);
            this.InputArea.Controls.Add(this.panel1);
            this.InputArea.Controls.Add(this.getWeather);
            this.InputArea.Controls.Add(this.zipCodeLbl);
            this.InputArea.Controls.Add(this.zipCodeBox);
            this.InputArea.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.InputArea.Location = new System.Drawing.Point(12, 12);
            this.InputArea.Name = "InputArea";
            this.InputArea.Size = new System.Drawing.Size(215, 114);
            this.InputArea.TabIndex = 0;
            this.InputArea.TabStop = false;
            this.InputArea.Text = "Before you get your weather:";
            // 
            // radarButton
            // 
            this.radarButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.radarButton.Location = new System.Drawing.Point(119, 41);
            this.radarButton.Name = "radarButton";
            this.radarButton.Size = new System.Drawing.Size(75, 23);
            this.radarButton.TabIndex = 10;
            this.radarButton.Text = "US Radar";
            this.radarButton.UseVisualStyleBackColor = true;
            this.radarButton.Click += new System.EventHandler(this.radarButton_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.dFrb);
            this.panel2.Controls.Add(this.dCrb);
            this.panel2.Location = new System.Drawing.Point(58, 41);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(43, 40);
            this.panel2.TabIndex = 0;
            // 
            // dFrb
            // 
            this.dFrb.AutoSize = true;
            this.dFrb.Checked = true;
            this.dFrb.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.dFrb.Location = new System.Drawing.Point(3, 3);
            this.dFrb.Name = "dFrb";
            this.dFrb.Size = new System.Drawing.Size(34, 17);
            this.dFrb.TabIndex = 7;
            this.dFrb.TabStop = true;
            this.dFrb.Text = "°F";
            this.dFrb.UseVisualStyleBackColor = true;
            // 
            // dCrb
            // 
            this.dCrb.AutoSize = true;
            this.dCrb.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.dCrb.Location = new System.Drawing.Point(3, 21);
            this.dCrb.Name = "dCrb";
            this.dCrb.Size = new System.Drawing.Size(35, 17);
            this.dCrb.TabIndex = 8;
            this.dCrb.Text = "°C";
            this.dCrb.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.USrb);
            this.panel1.Controls.Add(this.UKrb);
            this.panel1.Location = new System.Drawing.Point(9, 41);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(43, 40);
            this.panel1.TabIndex = 9;
            // 
            // USrb
            // 
            this.USrb.AutoSize = true;
            this.USrb.Checked = true;
            this.USrb.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.USrb.Location = new System.Drawing.Point(0, 3);
            this.USrb.Name = "USrb";
            this.USrb.Size = new System.Drawing.Size(39, 17);
            this.USrb.TabIndex = 5;
            this.USrb.TabStop = true;
            this.USrb.Text = "US";
            this.USrb.UseVisualStyleBackColor = true;
            this.USrb.CheckedChanged += new System.EventHandler(this.USrb_CheckedChanged);
            // 
            // UKrb
            // 
            this.UKrb.AutoSize = true;
            this.UKrb.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.UKrb.Location = new System.Drawing.Point(0, 21);
            this.UKrb.Name = "UKrb";
            this.UKrb.Size = new System.Drawing.Size(39, 17);
            this.UKrb.TabIndex = 6;
            this.UKrb.Text = "UK";
            this.UKrb.UseVisualStyleBackColor = true;
            // 
            // getWeather
            // 
            this.getWeather.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.getWeather.Location = new System.Drawing.Point(6, 83);
            this.getWeather.Name = "getWeather";
            this.getWeather.Size = new System.Drawing.Size(203, 23);
            this.getWeather.TabIndex = 2;
            this.getWeather.Text = "Gimme My Weather!";
            this.getWeather.UseVisualStyleBackColor = true;
            this.getWeather.Click += new System.EventHandler(this.getWeather_Click);
            // 
            // zipCodeLbl
            // 
            this.zipCodeLbl.AutoSize = true;
            this.zipCodeLbl.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.zipCodeLbl.Location = new System.Drawing.Point(6, 22);
            this.zipCodeLbl.Name = "zipCodeLbl";
            this.zipCodeLbl.Size = new System.Drawing.Size(71, 13);
            this.zipCodeLbl.TabIndex = 4;
            this.zipCodeLbl.Text = "US Zip Code:";
            // 
            // zipCodeBox
            // 
            this.zipCodeBox.AcceptsReturn = true;
            this.zipCodeBox.Location = new System.Drawing.Point(83, 19);
            this.zipCodeBox.Name = "zipCodeBox";
            this.zipCodeBox.Size = new System.Drawing.Size(111, 20);
            this.zipCodeBox.TabIndex = 1;
            this.zipCodeBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.zipCodeBox_KeyUp);
            // 
            // titleLbl
            // 
            this.titleLbl.AutoSize = true;
            this.titleLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.titleLbl.Location = new System.Drawing.Point(233, 31);
            this.titleLbl.Name = "titleLbl";
            this.titleLbl.Size = new System.Drawing.Size(0, 15);
            this.titleLbl.TabIndex = 1;
            // 
            // forecastLbl
            // 
            this.forecastLbl.AutoSize = true;
            this.forecastLbl.Location = new System.Drawing.Point(233, 65);
            this.forecastLbl.Name = "forecastLbl";
            this.forecastLbl.Size = new System.Drawing.Size(0, 13);
            this.forecastLbl.TabIndex = 2;
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(467, 135);
            this.Controls.Add(this.forecastLbl);
            this.Controls.Add(this.titleLbl);
            this.Controls.Add(this.InputArea);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Form1";
            this.Text = "Weather Fetcher";
            this.InputArea.ResumeLayout(false);
            this.InputArea.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion
	}
}

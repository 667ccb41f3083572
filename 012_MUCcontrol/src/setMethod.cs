/*
 * A fixed dialog that edits a UserMethodData: a user method, a password method, two lengths and an
 * optional password. The constructor fills both method combos with "FIX" plus the generation
 * methods that suit the device's type, then copies the passed data into the controls. OK builds a
 * new UserMethodData from the controls, raises OnOK with it and closes with DialogResult.OK. The
 * object passed in is never written to. Cancel closes with DialogResult.Abort. Choosing a method
 * shows its friendly text in a read-only box.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CommonData;

namespace MUCcontrol
{
	public class SetMethod : Form
	{
		public delegate void OnOKDelegate(UserMethodData methodData);

		private UserMethodData methodData_Ref;

		private MUC_Device MUC_ref;

		private IContainer components;

		private Label label7;

		private Label label8;

		private NumericUpDown numericUpDown1;

		private NumericUpDown numericUpDown2;

		private Label label5;

		private Label label6;

		private ComboBox comboBox5;

		private ComboBox comboBox4;

		private TextBox textBox1;

		private TextBox textBox2;

		private Button button1;

		private Button button2;

		private Label label1;

		private TextBox textBox3;

		private MethodDictionary MethodDict = new MethodDictionary();

		public event OnOKDelegate OnOK;

		public SetMethod(UserMethodData methodData, MUC_Device muc, bool usePassword)
		{
			methodData_Ref = methodData;
			MUC_ref = muc;
			InitializeComponent();
			// The password label and box are only hidden. setDatatoGUI and OK still read and write
			// the password.
			if (!usePassword)
			{
				label1.Visible = false;
				textBox3.Visible = false;
			}
			FillMethods();
			setDatatoGUI();
		}

		public void FillMethods()
		{
			// Each method is offered when the flag for the device's type is set: DC_GPRS for
			// MUC_IF, GPRS for MUC_COM, PLC for MUC_PLC, LANDSL for MUC_SL. Other device types get
			// only "FIX".
			MethodDict.readGenerationMethods();
			comboBox4.Items.Add("FIX");
			comboBox5.Items.Add("FIX");
			foreach (GenerationMethod value in MethodDict.Methods.Values)
			{
				if (MUC_ref.DeviceType == eDeviceType.DEVICE_TYPE_MUC_IF && value.DC_GPRS)
				{
					AddMethodToCombos(value.methodname);
				}
				else if (MUC_ref.DeviceType == eDeviceType.DEVICE_TYPE_MUC_COM && value.GPRS)
				{
					AddMethodToCombos(value.methodname);
				}
				else if (MUC_ref.DeviceType == eDeviceType.DEVICE_TYPE_MUC_PLC && value.PLC)
				{
					AddMethodToCombos(value.methodname);
				}
				else if (MUC_ref.DeviceType == eDeviceType.DEVICE_TYPE_MUC_SL && value.LANDSL)
				{
					AddMethodToCombos(value.methodname);
				}
			}
		}

		/// <summary>
		/// Skips names a combo already holds, so each method name appears at most once per combo.
		/// </summary>
		private void AddMethodToCombos(string methodname)
		{
			if (!comboBox4.Items.Contains(methodname))
			{
				comboBox4.Items.Add(methodname);
			}
			if (!comboBox5.Items.Contains(methodname))
			{
				comboBox5.Items.Add(methodname);
			}
		}

		public void setDatatoGUI()
		{
			comboBox4.Text = methodData_Ref.UserMethod;
			comboBox5.Text = methodData_Ref.PassMethod;
			// NumericUpDown.Value throws ArgumentOutOfRangeException for values outside its range,
			// whose Maximum is 64.
			numericUpDown1.Value = methodData_Ref.UserLen;
			numericUpDown2.Value = methodData_Ref.PassLen;
			textBox3.Text = methodData_Ref.Password;
		}

		private void button1_Click(object sender, EventArgs e)
		{
			UserMethodData userMethodData = new UserMethodData();
			userMethodData.UserMethod = comboBox4.Text;
			userMethodData.PassMethod = comboBox5.Text;
			// The value goes through its string form into a uint. It holds within 0..64, given the
			// control's Minimum and the Maximum set in InitializeComponent.
			userMethodData.UserLen = uint.Parse(numericUpDown1.Value.ToString());
			userMethodData.PassLen = uint.Parse(numericUpDown2.Value.ToString());
			userMethodData.Password = textBox3.Text;
			// Subscribers get a new object, not methodData_Ref.
			OnOK?.Invoke(userMethodData);
			DialogResult = DialogResult.OK;
			Close();
		}

		private void button2_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Abort;
			Close();
		}

		private void comboBox4_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (comboBox4.SelectedItem != null)
			{
				string key = comboBox4.SelectedItem.ToString();
				GenerationMethod value = null;
				// A name with no dictionary entry, such as "FIX" when it is absent, leaves the
				// description box unchanged.
				if (MethodDict.Methods.TryGetValue(key, out value))
				{
					textBox1.Text = value.friendly;
				}
			}
		}

		private void comboBox5_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (comboBox5.SelectedItem != null)
			{
				string key = comboBox5.SelectedItem.ToString();
				GenerationMethod value = null;
				if (MethodDict.Methods.TryGetValue(key, out value))
				{
					textBox2.Text = value.friendly;
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(SetMethod));
			label7 = new Label();
			label8 = new Label();
			numericUpDown1 = new NumericUpDown();
			numericUpDown2 = new NumericUpDown();
			label5 = new Label();
			label6 = new Label();
			comboBox5 = new ComboBox();
			comboBox4 = new ComboBox();
			textBox1 = new TextBox();
			textBox2 = new TextBox();
			button1 = new Button();
			button2 = new Button();
			label1 = new Label();
			textBox3 = new TextBox();
			((ISupportInitialize)numericUpDown1).BeginInit();
			((ISupportInitialize)numericUpDown2).BeginInit();
			SuspendLayout();
			label7.AccessibleDescription = null;
			label7.AccessibleName = null;
			resources.ApplyResources(label7, "label7");
			label7.Font = null;
			label7.Name = "label7";
			label8.AccessibleDescription = null;
			label8.AccessibleName = null;
			resources.ApplyResources(label8, "label8");
			label8.Font = null;
			label8.Name = "label8";
			numericUpDown1.AccessibleDescription = null;
			numericUpDown1.AccessibleName = null;
			resources.ApplyResources(numericUpDown1, "numericUpDown1");
			numericUpDown1.Font = null;
			numericUpDown1.Maximum = new decimal(new int[] { 64, 0, 0, 0 });
			numericUpDown1.Name = "numericUpDown1";
			numericUpDown2.AccessibleDescription = null;
			numericUpDown2.AccessibleName = null;
			resources.ApplyResources(numericUpDown2, "numericUpDown2");
			numericUpDown2.Font = null;
			numericUpDown2.Maximum = new decimal(new int[] { 64, 0, 0, 0 });
			numericUpDown2.Name = "numericUpDown2";
			label5.AccessibleDescription = null;
			label5.AccessibleName = null;
			resources.ApplyResources(label5, "label5");
			label5.Font = null;
			label5.Name = "label5";
			label6.AccessibleDescription = null;
			label6.AccessibleName = null;
			resources.ApplyResources(label6, "label6");
			label6.Font = null;
			label6.Name = "label6";
			comboBox5.AccessibleDescription = null;
			comboBox5.AccessibleName = null;
			resources.ApplyResources(comboBox5, "comboBox5");
			comboBox5.BackgroundImage = null;
			comboBox5.Font = null;
			comboBox5.FormattingEnabled = true;
			comboBox5.Name = "comboBox5";
			comboBox5.SelectedIndexChanged += comboBox5_SelectedIndexChanged;
			comboBox4.AccessibleDescription = null;
			comboBox4.AccessibleName = null;
			resources.ApplyResources(comboBox4, "comboBox4");
			comboBox4.BackgroundImage = null;
			comboBox4.Font = null;
			comboBox4.FormattingEnabled = true;
			comboBox4.Name = "comboBox4";
			comboBox4.SelectedIndexChanged += comboBox4_SelectedIndexChanged;
			textBox1.AccessibleDescription = null;
			textBox1.AccessibleName = null;
			resources.ApplyResources(textBox1, "textBox1");
			textBox1.BackgroundImage = null;
			textBox1.Font = null;
			textBox1.Name = "textBox1";
			textBox1.ReadOnly = true;
			textBox2.AccessibleDescription = null;
			textBox2.AccessibleName = null;
			resources.ApplyResources(textBox2, "textBox2");
			textBox2.BackgroundImage = null;
			textBox2.Font = null;
			textBox2.Name = "textBox2";
			textBox2.ReadOnly = true;
			button1.AccessibleDescription = null;
			button1.AccessibleName = null;
			resources.ApplyResources(button1, "button1");
			button1.BackgroundImage = null;
			button1.Font = null;
			button1.Name = "button1";
			button1.UseVisualStyleBackColor = true;
			button1.Click += button1_Click;
			button2.AccessibleDescription = null;
			button2.AccessibleName = null;
			resources.ApplyResources(button2, "button2");
			button2.BackgroundImage = null;
			button2.Font = null;
			button2.Name = "button2";
			button2.UseVisualStyleBackColor = true;
			button2.Click += button2_Click;
			label1.AccessibleDescription = null;
			label1.AccessibleName = null;
			resources.ApplyResources(label1, "label1");
			label1.Font = null;
			label1.Name = "label1";
			textBox3.AccessibleDescription = null;
			textBox3.AccessibleName = null;
			resources.ApplyResources(textBox3, "textBox3");
			textBox3.BackgroundImage = null;
			textBox3.Font = null;
			textBox3.Name = "textBox3";
			AccessibleDescription = null;
			AccessibleName = null;
			resources.ApplyResources(this, "$this");
			AutoScaleMode = AutoScaleMode.Inherit;
			BackgroundImage = null;
			Controls.Add(textBox3);
			Controls.Add(label1);
			Controls.Add(button2);
			Controls.Add(button1);
			Controls.Add(textBox2);
			Controls.Add(textBox1);
			Controls.Add(label7);
			Controls.Add(label8);
			Controls.Add(numericUpDown1);
			Controls.Add(numericUpDown2);
			Controls.Add(label5);
			Controls.Add(label6);
			Controls.Add(comboBox5);
			Controls.Add(comboBox4);
			Font = null;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			Icon = null;
			MaximizeBox = false;
			Name = "SetMethod";
			ShowIcon = false;
			((ISupportInitialize)numericUpDown1).EndInit();
			((ISupportInitialize)numericUpDown2).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}

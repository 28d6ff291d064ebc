namespace MiroVik
{
    partial class Form1
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.flowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonReconnect = new System.Windows.Forms.Button();
            this.buttonRefresh = new System.Windows.Forms.Button();
            this.buttonLoad = new System.Windows.Forms.Button();
            this.buttonSpawn = new System.Windows.Forms.Button();
            this.buttonDespawn = new System.Windows.Forms.Button();
            this.buttonMoveLayout = new System.Windows.Forms.Button();
            this.labelX = new System.Windows.Forms.Label();
            this.numericX = new System.Windows.Forms.NumericUpDown();
            this.labelY = new System.Windows.Forms.Label();
            this.numericY = new System.Windows.Forms.NumericUpDown();
            this.labelZ = new System.Windows.Forms.Label();
            this.numericZ = new System.Windows.Forms.NumericUpDown();
            this.labelHeading = new System.Windows.Forms.Label();
            this.numericHeading = new System.Windows.Forms.NumericUpDown();
            this.labelBlock = new System.Windows.Forms.Label();
            this.numericBlock = new System.Windows.Forms.NumericUpDown();
            this.buttonChangeBlock = new System.Windows.Forms.Button();
            this.buttonMove0 = new System.Windows.Forms.Button();
            this.buttonMove90 = new System.Windows.Forms.Button();
            this.buttonMove180 = new System.Windows.Forms.Button();
            this.buttonMove270 = new System.Windows.Forms.Button();
            this.buttonRotate90 = new System.Windows.Forms.Button();
            this.buttonRotate180 = new System.Windows.Forms.Button();
            this.labelPosition = new System.Windows.Forms.Label();
            this.buttonWall = new System.Windows.Forms.Button();
            this.flowLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel
            // 
            this.flowLayoutPanel.Controls.Add(this.buttonReconnect);
            this.flowLayoutPanel.Controls.Add(this.buttonRefresh);
            this.flowLayoutPanel.Controls.Add(this.buttonLoad);
            this.flowLayoutPanel.Controls.Add(this.buttonSpawn);
            this.flowLayoutPanel.Controls.Add(this.buttonDespawn);
            this.flowLayoutPanel.Controls.Add(this.buttonMoveLayout);
            this.flowLayoutPanel.Controls.Add(this.labelX);
            this.flowLayoutPanel.Controls.Add(this.numericX);
            this.flowLayoutPanel.Controls.Add(this.labelY);
            this.flowLayoutPanel.Controls.Add(this.numericY);
            this.flowLayoutPanel.Controls.Add(this.labelZ);
            this.flowLayoutPanel.Controls.Add(this.numericZ);
            this.flowLayoutPanel.Controls.Add(this.labelHeading);
            this.flowLayoutPanel.Controls.Add(this.numericHeading);
            this.flowLayoutPanel.Controls.Add(this.labelBlock);
            this.flowLayoutPanel.Controls.Add(this.numericBlock);
            this.flowLayoutPanel.Controls.Add(this.buttonChangeBlock);
            this.flowLayoutPanel.Controls.Add(this.buttonMove0);
            this.flowLayoutPanel.Controls.Add(this.buttonMove90);
            this.flowLayoutPanel.Controls.Add(this.buttonMove180);
            this.flowLayoutPanel.Controls.Add(this.buttonMove270);
            this.flowLayoutPanel.Controls.Add(this.buttonRotate90);
            this.flowLayoutPanel.Controls.Add(this.buttonRotate180);
            this.flowLayoutPanel.Controls.Add(this.labelPosition);
            this.flowLayoutPanel.Controls.Add(this.buttonWall);
            this.flowLayoutPanel.SetFlowBreak(this.buttonRefresh, true);
            this.flowLayoutPanel.SetFlowBreak(this.buttonMoveLayout, true);
            this.flowLayoutPanel.SetFlowBreak(this.numericY, true);
            this.flowLayoutPanel.SetFlowBreak(this.numericHeading, true);
            this.flowLayoutPanel.SetFlowBreak(this.buttonChangeBlock, true);
            this.flowLayoutPanel.SetFlowBreak(this.buttonMove270, true);
            this.flowLayoutPanel.SetFlowBreak(this.buttonRotate180, true);
            this.flowLayoutPanel.SetFlowBreak(this.buttonWall, true);
            this.flowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel.Name = "flowLayoutPanel";
            // 
            // buttonReconnect
            // 
            this.buttonReconnect.AutoSize = true;
            this.buttonReconnect.Name = "buttonReconnect";
            this.buttonReconnect.Text = "Reconnect";
            this.buttonReconnect.Click += new System.EventHandler(this.buttonReconnect_Click);
            // 
            // buttonRefresh
            // 
            this.buttonRefresh.AutoSize = true;
            this.buttonRefresh.Name = "buttonRefresh";
            this.buttonRefresh.Text = "Refresh";
            this.buttonRefresh.Click += new System.EventHandler(this.buttonRefresh_Click);
            // 
            // buttonLoad
            // 
            this.buttonLoad.AutoSize = true;
            this.buttonLoad.Name = "buttonLoad";
            this.buttonLoad.Text = "Load .lyt";
            this.buttonLoad.Click += new System.EventHandler(this.buttonLoad_Click);
            // 
            // buttonSpawn
            // 
            this.buttonSpawn.AutoSize = true;
            this.buttonSpawn.Name = "buttonSpawn";
            this.buttonSpawn.Text = "Spawn";
            this.buttonSpawn.Click += new System.EventHandler(this.buttonSpawn_Click);
            // 
            // buttonDespawn
            // 
            this.buttonDespawn.AutoSize = true;
            this.buttonDespawn.Name = "buttonDespawn";
            this.buttonDespawn.Text = "Despawn";
            this.buttonDespawn.Click += new System.EventHandler(this.buttonDespawn_Click);
            // 
            // buttonMoveLayout
            // 
            this.buttonMoveLayout.AutoSize = true;
            this.buttonMoveLayout.Name = "buttonMoveLayout";
            this.buttonMoveLayout.Text = "Move layout";
            this.buttonMoveLayout.Click += new System.EventHandler(this.buttonMoveLayout_Click);
            // 
            // labelX
            // 
            this.labelX.AutoSize = true;
            this.labelX.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelX.Name = "labelX";
            this.labelX.Text = "Offset X (1/16 m)";
            // 
            // numericX
            // 
            this.numericX.Minimum = new decimal(new int[] { 32768, 0, 0, -2147483648 });
            this.numericX.Maximum = new decimal(new int[] { 32767, 0, 0, 0 });
            this.numericX.Name = "numericX";
            // 
            // labelY
            // 
            this.labelY.AutoSize = true;
            this.labelY.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelY.Name = "labelY";
            this.labelY.Text = "Y (1/16 m)";
            // 
            // numericY
            // 
            this.numericY.Minimum = new decimal(new int[] { 32768, 0, 0, -2147483648 });
            this.numericY.Maximum = new decimal(new int[] { 32767, 0, 0, 0 });
            this.numericY.Name = "numericY";
            // 
            // labelZ
            // 
            this.labelZ.AutoSize = true;
            this.labelZ.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelZ.Name = "labelZ";
            this.labelZ.Text = "Z (1/4 m)";
            // 
            // numericZ
            // 
            this.numericZ.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.numericZ.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.numericZ.Name = "numericZ";
            // 
            // labelHeading
            // 
            this.labelHeading.AutoSize = true;
            this.labelHeading.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelHeading.Name = "labelHeading";
            this.labelHeading.Text = "Heading (128 = no turn)";
            // 
            // numericHeading
            // 
            this.numericHeading.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.numericHeading.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.numericHeading.Value = new decimal(new int[] { 128, 0, 0, 0 });
            this.numericHeading.Name = "numericHeading";
            // 
            // labelBlock
            // 
            this.labelBlock.AutoSize = true;
            this.labelBlock.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelBlock.Name = "labelBlock";
            this.labelBlock.Text = "Block index";
            // 
            // numericBlock
            // 
            this.numericBlock.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.numericBlock.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.numericBlock.Name = "numericBlock";
            // 
            // buttonChangeBlock
            // 
            this.buttonChangeBlock.AutoSize = true;
            this.buttonChangeBlock.Name = "buttonChangeBlock";
            this.buttonChangeBlock.Text = "Change block";
            this.buttonChangeBlock.Click += new System.EventHandler(this.buttonChangeBlock_Click);
            // 
            // buttonMove0
            // 
            this.buttonMove0.AutoSize = true;
            this.buttonMove0.Name = "buttonMove0";
            this.buttonMove0.Tag = 0;
            this.buttonMove0.Text = "Move 0°";
            this.buttonMove0.Click += new System.EventHandler(this.buttonMove_Click);
            // 
            // buttonMove90
            // 
            this.buttonMove90.AutoSize = true;
            this.buttonMove90.Name = "buttonMove90";
            this.buttonMove90.Tag = 90;
            this.buttonMove90.Text = "Move 90°";
            this.buttonMove90.Click += new System.EventHandler(this.buttonMove_Click);
            // 
            // buttonMove180
            // 
            this.buttonMove180.AutoSize = true;
            this.buttonMove180.Name = "buttonMove180";
            this.buttonMove180.Tag = 180;
            this.buttonMove180.Text = "Move 180°";
            this.buttonMove180.Click += new System.EventHandler(this.buttonMove_Click);
            // 
            // buttonMove270
            // 
            this.buttonMove270.AutoSize = true;
            this.buttonMove270.Name = "buttonMove270";
            this.buttonMove270.Tag = 270;
            this.buttonMove270.Text = "Move 270°";
            this.buttonMove270.Click += new System.EventHandler(this.buttonMove_Click);
            // 
            // buttonRotate90
            // 
            this.buttonRotate90.AutoSize = true;
            this.buttonRotate90.Name = "buttonRotate90";
            this.buttonRotate90.Text = "Rotate 90";
            this.buttonRotate90.Click += new System.EventHandler(this.buttonRotate90_Click);
            // 
            // buttonRotate180
            // 
            this.buttonRotate180.AutoSize = true;
            this.buttonRotate180.Name = "buttonRotate180";
            this.buttonRotate180.Text = "Rotate 180";
            this.buttonRotate180.Click += new System.EventHandler(this.buttonRotate180_Click);
            // 
            // labelPosition
            // 
            this.labelPosition.AutoSize = true;
            this.labelPosition.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelPosition.Name = "labelPosition";
            this.labelPosition.Text = "Last point: none";
            // 
            // buttonWall
            // 
            this.buttonWall.AutoSize = true;
            this.buttonWall.Name = "buttonWall";
            this.buttonWall.Text = "Wall";
            this.buttonWall.Click += new System.EventHandler(this.buttonWall_Click);
            // 
            // Form1
            // 
            this.ClientSize = new System.Drawing.Size(460, 300);
            this.Controls.Add(this.flowLayoutPanel);
            this.Name = "Form1";
            this.Text = "Layout editor";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.flowLayoutPanel.ResumeLayout(false);
            this.flowLayoutPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel;
        private System.Windows.Forms.Button buttonReconnect;
        private System.Windows.Forms.Button buttonRefresh;
        private System.Windows.Forms.Button buttonLoad;
        private System.Windows.Forms.Button buttonSpawn;
        private System.Windows.Forms.Button buttonDespawn;
        private System.Windows.Forms.Button buttonMoveLayout;
        private System.Windows.Forms.Label labelX;
        private System.Windows.Forms.NumericUpDown numericX;
        private System.Windows.Forms.Label labelY;
        private System.Windows.Forms.NumericUpDown numericY;
        private System.Windows.Forms.Label labelZ;
        private System.Windows.Forms.NumericUpDown numericZ;
        private System.Windows.Forms.Label labelHeading;
        private System.Windows.Forms.NumericUpDown numericHeading;
        private System.Windows.Forms.Label labelBlock;
        private System.Windows.Forms.NumericUpDown numericBlock;
        private System.Windows.Forms.Button buttonChangeBlock;
        private System.Windows.Forms.Button buttonMove0;
        private System.Windows.Forms.Button buttonMove90;
        private System.Windows.Forms.Button buttonMove180;
        private System.Windows.Forms.Button buttonMove270;
        private System.Windows.Forms.Button buttonRotate90;
        private System.Windows.Forms.Button buttonRotate180;
        private System.Windows.Forms.Label labelPosition;
        private System.Windows.Forms.Button buttonWall;
    }
}

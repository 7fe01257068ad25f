namespace WatchBPOfficeDemo
{
    partial class MainFrm
    {
        /// <summary>
        /// 設計工具所需的變數。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清除任何使用中的資源。
        /// </summary>
        /// <param name="disposing">如果應該處置受控資源則為 true，否則為 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form 設計工具產生的程式碼

        /// <summary>
        /// 此為設計工具支援所需的方法 - 請勿使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            this.btn_version = new System.Windows.Forms.Button();
            this.lb_status = new System.Windows.Forms.Label();
            this.btn_leftArm = new System.Windows.Forms.Button();
            this.btn_decode = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.btn_abi = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.btn_screen = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btn_rightArm = new System.Windows.Forms.Button();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.btn_showData = new System.Windows.Forms.Button();
            this.btn_hideData = new System.Windows.Forms.Button();
            this.btn_start = new System.Windows.Forms.Button();
            this.btn_stop = new System.Windows.Forms.Button();
            this.tb_data = new System.Windows.Forms.TextBox();
            this.lb_msg = new System.Windows.Forms.Label();
            this.lb_data = new System.Windows.Forms.Label();
            this.tb_rawData = new System.Windows.Forms.TextBox();
            this.lb_key = new System.Windows.Forms.Label();
            this.tb_key = new System.Windows.Forms.TextBox();
            this.btn_checkKey = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.SuspendLayout();
            // 
            // btn_version
            // 
            this.btn_version.Enabled = false;
            this.btn_version.Location = new System.Drawing.Point(10, 49);
            this.btn_version.Name = "btn_version";
            this.btn_version.Size = new System.Drawing.Size(253, 54);
            this.btn_version.TabIndex = 5;
            this.btn_version.Text = "Step1. Check the version of the device (12 16 18 3E) and confirm the communicatio" +
    "n. Please decode to enable other btn function.";
            this.btn_version.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_version.UseVisualStyleBackColor = true;
            this.btn_version.Click += new System.EventHandler(this.btn_version_Click);
            // 
            // lb_status
            // 
            this.lb_status.AutoSize = true;
            this.lb_status.ForeColor = System.Drawing.Color.Red;
            this.lb_status.Location = new System.Drawing.Point(11, 107);
            this.lb_status.Name = "lb_status";
            this.lb_status.Size = new System.Drawing.Size(71, 12);
            this.lb_status.TabIndex = 6;
            this.lb_status.Text = "Disconnected!";
            // 
            // btn_leftArm
            // 
            this.btn_leftArm.Enabled = false;
            this.btn_leftArm.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btn_leftArm.Location = new System.Drawing.Point(22, 21);
            this.btn_leftArm.Name = "btn_leftArm";
            this.btn_leftArm.Size = new System.Drawing.Size(90, 30);
            this.btn_leftArm.TabIndex = 7;
            this.btn_leftArm.Text = "Left Arm (30h)";
            this.btn_leftArm.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_leftArm.UseVisualStyleBackColor = true;
            this.btn_leftArm.Click += new System.EventHandler(this.btn_leftArm_Click);
            // 
            // btn_decode
            // 
            this.btn_decode.Location = new System.Drawing.Point(624, 420);
            this.btn_decode.Name = "btn_decode";
            this.btn_decode.Size = new System.Drawing.Size(61, 22);
            this.btn_decode.TabIndex = 13;
            this.btn_decode.Text = "Decode";
            this.btn_decode.UseVisualStyleBackColor = true;
            this.btn_decode.Click += new System.EventHandler(this.btn_decode_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.groupBox4);
            this.groupBox1.Controls.Add(this.groupBox3);
            this.groupBox1.Controls.Add(this.groupBox2);
            this.groupBox1.Font = new System.Drawing.Font("新細明體", 9F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.groupBox1.Location = new System.Drawing.Point(10, 126);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(253, 235);
            this.groupBox1.TabIndex = 15;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Step2. Choose Measurement Type";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.btn_abi);
            this.groupBox4.Location = new System.Drawing.Point(7, 163);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(238, 61);
            this.groupBox4.TabIndex = 2;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "3. ABI mode";
            // 
            // btn_abi
            // 
            this.btn_abi.Enabled = false;
            this.btn_abi.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btn_abi.Location = new System.Drawing.Point(70, 21);
            this.btn_abi.Name = "btn_abi";
            this.btn_abi.Size = new System.Drawing.Size(97, 30);
            this.btn_abi.TabIndex = 7;
            this.btn_abi.Text = "ABI mode (35h)";
            this.btn_abi.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_abi.UseVisualStyleBackColor = true;
            this.btn_abi.Click += new System.EventHandler(this.btn_abi_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.btn_screen);
            this.groupBox3.Location = new System.Drawing.Point(7, 96);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(238, 61);
            this.groupBox3.TabIndex = 1;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "2. Screen mode";
            // 
            // btn_screen
            // 
            this.btn_screen.Enabled = false;
            this.btn_screen.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btn_screen.Location = new System.Drawing.Point(61, 21);
            this.btn_screen.Name = "btn_screen";
            this.btn_screen.Size = new System.Drawing.Size(115, 30);
            this.btn_screen.TabIndex = 7;
            this.btn_screen.Text = "Screen mode (32h)";
            this.btn_screen.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_screen.UseVisualStyleBackColor = true;
            this.btn_screen.Click += new System.EventHandler(this.btn_screen_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btn_rightArm);
            this.groupBox2.Controls.Add(this.btn_leftArm);
            this.groupBox2.Location = new System.Drawing.Point(7, 29);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(239, 61);
            this.groupBox2.TabIndex = 0;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "1. Routine / Central mode";
            // 
            // btn_rightArm
            // 
            this.btn_rightArm.Enabled = false;
            this.btn_rightArm.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btn_rightArm.Location = new System.Drawing.Point(126, 21);
            this.btn_rightArm.Name = "btn_rightArm";
            this.btn_rightArm.Size = new System.Drawing.Size(93, 30);
            this.btn_rightArm.TabIndex = 16;
            this.btn_rightArm.Text = "Right Arm (31h)";
            this.btn_rightArm.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_rightArm.UseVisualStyleBackColor = true;
            this.btn_rightArm.Click += new System.EventHandler(this.btn_rightArm_Click);
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.btn_showData);
            this.groupBox5.Controls.Add(this.btn_hideData);
            this.groupBox5.Font = new System.Drawing.Font("新細明體", 9F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.groupBox5.Location = new System.Drawing.Point(10, 373);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(253, 69);
            this.groupBox5.TabIndex = 16;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Step3. Choose Hide data or not";
            // 
            // btn_showData
            // 
            this.btn_showData.Enabled = false;
            this.btn_showData.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btn_showData.Location = new System.Drawing.Point(134, 24);
            this.btn_showData.Name = "btn_showData";
            this.btn_showData.Size = new System.Drawing.Size(94, 30);
            this.btn_showData.TabIndex = 18;
            this.btn_showData.Text = "Show data (34h)";
            this.btn_showData.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_showData.UseVisualStyleBackColor = true;
            this.btn_showData.Click += new System.EventHandler(this.btn_showData_Click);
            // 
            // btn_hideData
            // 
            this.btn_hideData.Enabled = false;
            this.btn_hideData.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btn_hideData.Location = new System.Drawing.Point(18, 24);
            this.btn_hideData.Name = "btn_hideData";
            this.btn_hideData.Size = new System.Drawing.Size(88, 30);
            this.btn_hideData.TabIndex = 17;
            this.btn_hideData.Text = "Hide data (33h)";
            this.btn_hideData.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_hideData.UseVisualStyleBackColor = true;
            this.btn_hideData.Click += new System.EventHandler(this.btn_hideData_Click);
            // 
            // btn_start
            // 
            this.btn_start.Enabled = false;
            this.btn_start.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btn_start.Location = new System.Drawing.Point(288, 14);
            this.btn_start.Name = "btn_start";
            this.btn_start.Size = new System.Drawing.Size(97, 30);
            this.btn_start.TabIndex = 18;
            this.btn_start.Text = "Step4. Start (25h)";
            this.btn_start.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_start.UseVisualStyleBackColor = true;
            this.btn_start.Click += new System.EventHandler(this.btn_start_Click);
            // 
            // btn_stop
            // 
            this.btn_stop.Enabled = false;
            this.btn_stop.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btn_stop.Location = new System.Drawing.Point(391, 14);
            this.btn_stop.Name = "btn_stop";
            this.btn_stop.Size = new System.Drawing.Size(101, 30);
            this.btn_stop.TabIndex = 19;
            this.btn_stop.Text = "Step5. Stop (21h)";
            this.btn_stop.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_stop.UseVisualStyleBackColor = true;
            this.btn_stop.Click += new System.EventHandler(this.btn_stop_Click);
            // 
            // tb_data
            // 
            this.tb_data.Location = new System.Drawing.Point(288, 259);
            this.tb_data.Multiline = true;
            this.tb_data.Name = "tb_data";
            this.tb_data.ReadOnly = true;
            this.tb_data.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tb_data.Size = new System.Drawing.Size(397, 150);
            this.tb_data.TabIndex = 22;
            // 
            // lb_msg
            // 
            this.lb_msg.AutoSize = true;
            this.lb_msg.Font = new System.Drawing.Font("新細明體", 9F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lb_msg.Location = new System.Drawing.Point(286, 59);
            this.lb_msg.Name = "lb_msg";
            this.lb_msg.Size = new System.Drawing.Size(56, 12);
            this.lb_msg.TabIndex = 23;
            this.lb_msg.Text = "Raw data";
            // 
            // lb_data
            // 
            this.lb_data.AutoSize = true;
            this.lb_data.Font = new System.Drawing.Font("新細明體", 9F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lb_data.Location = new System.Drawing.Point(286, 240);
            this.lb_data.Name = "lb_data";
            this.lb_data.Size = new System.Drawing.Size(30, 12);
            this.lb_data.TabIndex = 24;
            this.lb_data.Text = "Data";
            // 
            // tb_rawData
            // 
            this.tb_rawData.Location = new System.Drawing.Point(288, 78);
            this.tb_rawData.Multiline = true;
            this.tb_rawData.Name = "tb_rawData";
            this.tb_rawData.ReadOnly = true;
            this.tb_rawData.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tb_rawData.Size = new System.Drawing.Size(397, 152);
            this.tb_rawData.TabIndex = 21;
            // 
            // lb_key
            // 
            this.lb_key.AutoSize = true;
            this.lb_key.Font = new System.Drawing.Font("新細明體", 11.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lb_key.Location = new System.Drawing.Point(11, 21);
            this.lb_key.Name = "lb_key";
            this.lb_key.Size = new System.Drawing.Size(38, 15);
            this.lb_key.TabIndex = 36;
            this.lb_key.Text = "Key:";
            // 
            // tb_key
            // 
            this.tb_key.Location = new System.Drawing.Point(55, 18);
            this.tb_key.MaxLength = 16;
            this.tb_key.Name = "tb_key";
            this.tb_key.Size = new System.Drawing.Size(129, 22);
            this.tb_key.TabIndex = 35;
            this.tb_key.WordWrap = false;
            // 
            // btn_checkKey
            // 
            this.btn_checkKey.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btn_checkKey.Location = new System.Drawing.Point(190, 17);
            this.btn_checkKey.Name = "btn_checkKey";
            this.btn_checkKey.Size = new System.Drawing.Size(73, 23);
            this.btn_checkKey.TabIndex = 34;
            this.btn_checkKey.Text = "Check";
            this.btn_checkKey.UseVisualStyleBackColor = true;
            this.btn_checkKey.Click += new System.EventHandler(this.btn_checkKey_Click);
            // 
            // MainFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(699, 455);
            this.Controls.Add(this.lb_key);
            this.Controls.Add(this.tb_key);
            this.Controls.Add(this.btn_checkKey);
            this.Controls.Add(this.lb_data);
            this.Controls.Add(this.lb_msg);
            this.Controls.Add(this.tb_data);
            this.Controls.Add(this.tb_rawData);
            this.Controls.Add(this.btn_stop);
            this.Controls.Add(this.btn_start);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btn_decode);
            this.Controls.Add(this.btn_version);
            this.Controls.Add(this.lb_status);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "MainFrm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "WatchBP Office (Ver1.0)";
            this.groupBox1.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.Button btn_version;
        private System.Windows.Forms.Label lb_status;
        private System.Windows.Forms.Button btn_leftArm;
        private System.Windows.Forms.Button btn_decode;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Button btn_screen;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button btn_rightArm;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Button btn_abi;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Button btn_showData;
        private System.Windows.Forms.Button btn_hideData;
        private System.Windows.Forms.Button btn_start;
        private System.Windows.Forms.Button btn_stop;
        private System.Windows.Forms.TextBox tb_data;
        private System.Windows.Forms.Label lb_msg;
        private System.Windows.Forms.Label lb_data;
        private System.Windows.Forms.TextBox tb_rawData;
        private System.Windows.Forms.Label lb_key;
        private System.Windows.Forms.TextBox tb_key;
        private System.Windows.Forms.Button btn_checkKey;
    }
}

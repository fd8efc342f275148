namespace WindowsFormsApplication1
{
    partial class Form1
    {
        /// <summary>
        /// 필수 디자이너 변수입니다.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 사용 중인 모든 리소스를 정리합니다.
        /// </summary>
        /// <param name="disposing">관리되는 리소스를 삭제해야 하면 true이고, 그렇지 않으면 false입니다.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form 디자이너에서 생성한 코드

        /// <summary>
        /// 디자이너 지원에 필요한 메서드입니다.
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마세요.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelPort = new System.Windows.Forms.Label();
            this.textBoxPort = new System.Windows.Forms.TextBox();
            this.labelBaud = new System.Windows.Forms.Label();
            this.textBoxBaud = new System.Windows.Forms.TextBox();
            this.buttonOpen = new System.Windows.Forms.Button();
            this.labelSlave = new System.Windows.Forms.Label();
            this.textBoxSlave = new System.Windows.Forms.TextBox();
            this.labelFunction = new System.Windows.Forms.Label();
            this.textBoxFunction = new System.Windows.Forms.TextBox();
            this.labelAddress = new System.Windows.Forms.Label();
            this.textBoxAddress = new System.Windows.Forms.TextBox();
            this.buttonReadAnalog = new System.Windows.Forms.Button();
            this.buttonReadModbus = new System.Windows.Forms.Button();
            this.buttonReadModbus1 = new System.Windows.Forms.Button();
            this.labelValues = new System.Windows.Forms.Label();
            this.textBoxValues = new System.Windows.Forms.TextBox();
            this.buttonWriteMulti = new System.Windows.Forms.Button();
            this.buttonWriteConfig = new System.Windows.Forms.Button();
            this.buttonWriteType = new System.Windows.Forms.Button();
            this.textBoxLog = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // labelPort
            // 
            this.labelPort.AutoSize = true;
            this.labelPort.Location = new System.Drawing.Point(12, 15);
            this.labelPort.Name = "labelPort";
            this.labelPort.TabIndex = 0;
            this.labelPort.Text = "Port";
            // 
            // textBoxPort
            // 
            this.textBoxPort.Location = new System.Drawing.Point(70, 12);
            this.textBoxPort.Name = "textBoxPort";
            this.textBoxPort.Size = new System.Drawing.Size(110, 21);
            this.textBoxPort.TabIndex = 1;
            // 
            // labelBaud
            // 
            this.labelBaud.AutoSize = true;
            this.labelBaud.Location = new System.Drawing.Point(190, 15);
            this.labelBaud.Name = "labelBaud";
            this.labelBaud.TabIndex = 2;
            this.labelBaud.Text = "Baud";
            // 
            // textBoxBaud
            // 
            this.textBoxBaud.Location = new System.Drawing.Point(240, 12);
            this.textBoxBaud.Name = "textBoxBaud";
            this.textBoxBaud.Size = new System.Drawing.Size(70, 21);
            this.textBoxBaud.TabIndex = 3;
            this.textBoxBaud.Text = "9600";
            // 
            // buttonOpen
            // 
            this.buttonOpen.Location = new System.Drawing.Point(320, 11);
            this.buttonOpen.Name = "buttonOpen";
            this.buttonOpen.Size = new System.Drawing.Size(75, 23);
            this.buttonOpen.TabIndex = 4;
            this.buttonOpen.Text = "Open";
            this.buttonOpen.UseVisualStyleBackColor = true;
            this.buttonOpen.Click += new System.EventHandler(this.buttonOpen_Click);
            // 
            // labelSlave
            // 
            this.labelSlave.AutoSize = true;
            this.labelSlave.Location = new System.Drawing.Point(12, 44);
            this.labelSlave.Name = "labelSlave";
            this.labelSlave.TabIndex = 5;
            this.labelSlave.Text = "Slave";
            // 
            // textBoxSlave
            // 
            this.textBoxSlave.Location = new System.Drawing.Point(70, 41);
            this.textBoxSlave.Name = "textBoxSlave";
            this.textBoxSlave.Size = new System.Drawing.Size(40, 21);
            this.textBoxSlave.TabIndex = 6;
            this.textBoxSlave.Text = "1";
            // 
            // labelFunction
            // 
            this.labelFunction.AutoSize = true;
            this.labelFunction.Location = new System.Drawing.Point(120, 44);
            this.labelFunction.Name = "labelFunction";
            this.labelFunction.TabIndex = 7;
            this.labelFunction.Text = "Function";
            // 
            // textBoxFunction
            // 
            this.textBoxFunction.Location = new System.Drawing.Point(180, 41);
            this.textBoxFunction.Name = "textBoxFunction";
            this.textBoxFunction.Size = new System.Drawing.Size(40, 21);
            this.textBoxFunction.TabIndex = 8;
            this.textBoxFunction.Text = "3";
            // 
            // labelAddress
            // 
            this.labelAddress.AutoSize = true;
            this.labelAddress.Location = new System.Drawing.Point(240, 44);
            this.labelAddress.Name = "labelAddress";
            this.labelAddress.TabIndex = 9;
            this.labelAddress.Text = "Address";
            // 
            // textBoxAddress
            // 
            this.textBoxAddress.Location = new System.Drawing.Point(320, 41);
            this.textBoxAddress.Name = "textBoxAddress";
            this.textBoxAddress.Size = new System.Drawing.Size(75, 21);
            this.textBoxAddress.TabIndex = 10;
            this.textBoxAddress.Text = "0";
            // 
            // buttonReadAnalog
            // 
            this.buttonReadAnalog.Location = new System.Drawing.Point(12, 70);
            this.buttonReadAnalog.Name = "buttonReadAnalog";
            this.buttonReadAnalog.Size = new System.Drawing.Size(120, 23);
            this.buttonReadAnalog.TabIndex = 11;
            this.buttonReadAnalog.Text = "Read Analog";
            this.buttonReadAnalog.UseVisualStyleBackColor = true;
            this.buttonReadAnalog.Click += new System.EventHandler(this.buttonReadAnalog_Click);
            // 
            // buttonReadModbus
            // 
            this.buttonReadModbus.Location = new System.Drawing.Point(144, 70);
            this.buttonReadModbus.Name = "buttonReadModbus";
            this.buttonReadModbus.Size = new System.Drawing.Size(120, 23);
            this.buttonReadModbus.TabIndex = 12;
            this.buttonReadModbus.Text = "Read Modbus";
            this.buttonReadModbus.UseVisualStyleBackColor = true;
            this.buttonReadModbus.Click += new System.EventHandler(this.buttonReadModbus_Click);
            // 
            // buttonReadModbus1
            // 
            this.buttonReadModbus1.Location = new System.Drawing.Point(275, 70);
            this.buttonReadModbus1.Name = "buttonReadModbus1";
            this.buttonReadModbus1.Size = new System.Drawing.Size(120, 23);
            this.buttonReadModbus1.TabIndex = 13;
            this.buttonReadModbus1.Text = "Read Modbus1";
            this.buttonReadModbus1.UseVisualStyleBackColor = true;
            this.buttonReadModbus1.Click += new System.EventHandler(this.buttonReadModbus1_Click);
            // 
            // labelValues
            // 
            this.labelValues.AutoSize = true;
            this.labelValues.Location = new System.Drawing.Point(12, 104);
            this.labelValues.Name = "labelValues";
            this.labelValues.TabIndex = 14;
            this.labelValues.Text = "Values";
            // 
            // textBoxValues
            // 
            this.textBoxValues.Location = new System.Drawing.Point(70, 101);
            this.textBoxValues.Name = "textBoxValues";
            this.textBoxValues.Size = new System.Drawing.Size(325, 21);
            this.textBoxValues.TabIndex = 15;
            // 
            // buttonWriteMulti
            // 
            this.buttonWriteMulti.Location = new System.Drawing.Point(12, 130);
            this.buttonWriteMulti.Name = "buttonWriteMulti";
            this.buttonWriteMulti.Size = new System.Drawing.Size(120, 23);
            this.buttonWriteMulti.TabIndex = 16;
            this.buttonWriteMulti.Text = "Write Multi";
            this.buttonWriteMulti.UseVisualStyleBackColor = true;
            this.buttonWriteMulti.Click += new System.EventHandler(this.buttonWriteMulti_Click);
            // 
            // buttonWriteConfig
            // 
            this.buttonWriteConfig.Location = new System.Drawing.Point(144, 130);
            this.buttonWriteConfig.Name = "buttonWriteConfig";
            this.buttonWriteConfig.Size = new System.Drawing.Size(120, 23);
            this.buttonWriteConfig.TabIndex = 17;
            this.buttonWriteConfig.Text = "Write Config";
            this.buttonWriteConfig.UseVisualStyleBackColor = true;
            this.buttonWriteConfig.Click += new System.EventHandler(this.buttonWriteConfig_Click);
            // 
            // buttonWriteType
            // 
            this.buttonWriteType.Location = new System.Drawing.Point(275, 130);
            this.buttonWriteType.Name = "buttonWriteType";
            this.buttonWriteType.Size = new System.Drawing.Size(120, 23);
            this.buttonWriteType.TabIndex = 18;
            this.buttonWriteType.Text = "Write Type";
            this.buttonWriteType.UseVisualStyleBackColor = true;
            this.buttonWriteType.Click += new System.EventHandler(this.buttonWriteType_Click);
            // 
            // textBoxLog
            // 
            this.textBoxLog.Location = new System.Drawing.Point(12, 162);
            this.textBoxLog.Multiline = true;
            this.textBoxLog.Name = "textBoxLog";
            this.textBoxLog.ReadOnly = true;
            this.textBoxLog.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxLog.Size = new System.Drawing.Size(383, 200);
            this.textBoxLog.TabIndex = 19;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(407, 374);
            this.Controls.Add(this.labelPort);
            this.Controls.Add(this.textBoxPort);
            this.Controls.Add(this.labelBaud);
            this.Controls.Add(this.textBoxBaud);
            this.Controls.Add(this.buttonOpen);
            this.Controls.Add(this.labelSlave);
            this.Controls.Add(this.textBoxSlave);
            this.Controls.Add(this.labelFunction);
            this.Controls.Add(this.textBoxFunction);
            this.Controls.Add(this.labelAddress);
            this.Controls.Add(this.textBoxAddress);
            this.Controls.Add(this.buttonReadAnalog);
            this.Controls.Add(this.buttonReadModbus);
            this.Controls.Add(this.buttonReadModbus1);
            this.Controls.Add(this.labelValues);
            this.Controls.Add(this.textBoxValues);
            this.Controls.Add(this.buttonWriteMulti);
            this.Controls.Add(this.buttonWriteConfig);
            this.Controls.Add(this.buttonWriteType);
            this.Controls.Add(this.textBoxLog);
            this.Name = "Form1";
            this.Text = "Modbus RTU";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelPort;
        private System.Windows.Forms.TextBox textBoxPort;
        private System.Windows.Forms.Label labelBaud;
        private System.Windows.Forms.TextBox textBoxBaud;
        private System.Windows.Forms.Button buttonOpen;
        private System.Windows.Forms.Label labelSlave;
        private System.Windows.Forms.TextBox textBoxSlave;
        private System.Windows.Forms.Label labelFunction;
        private System.Windows.Forms.TextBox textBoxFunction;
        private System.Windows.Forms.Label labelAddress;
        private System.Windows.Forms.TextBox textBoxAddress;
        private System.Windows.Forms.Button buttonReadAnalog;
        private System.Windows.Forms.Button buttonReadModbus;
        private System.Windows.Forms.Button buttonReadModbus1;
        private System.Windows.Forms.Label labelValues;
        private System.Windows.Forms.TextBox textBoxValues;
        private System.Windows.Forms.Button buttonWriteMulti;
        private System.Windows.Forms.Button buttonWriteConfig;
        private System.Windows.Forms.Button buttonWriteType;
        private System.Windows.Forms.TextBox textBoxLog;
    }
}

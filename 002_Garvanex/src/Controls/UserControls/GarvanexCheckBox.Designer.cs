namespace Garvanex.Controls.UserControls {
    public class GarvanexCheckBox : BaseUserControls.DetailedCheckbox {
        /// <summary> 
        /// Обязательная переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором компонентов

        /// <summary> 
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent() {
            this.SuspendLayout();
            // 
            // GarvanexCheckBox
            // 
            this.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Name = "GarvanexCheckBox";
            this.Size = new System.Drawing.Size(594, 48);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        public GarvanexCheckBox() {
            InitializeComponent();
        }
    }
}

namespace MSProjectCore
{
    internal partial class ProjectsTree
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
            if (disposing && service != null)
            {
                service.GetProjectsNewCompleted -= service_GetProjectsNewCompleted;
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.twAllProjects = new System.Windows.Forms.TreeView();
            this.btnCreateRoot = new System.Windows.Forms.Button();
            this.btnSelectParent = new System.Windows.Forms.Button();
            this.btnHide = new System.Windows.Forms.Button();
            this.txtFindName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnFindProject = new System.Windows.Forms.Button();
            this.lblProgressInfo = new System.Windows.Forms.Label();
            this.btnCreateTemplate = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // twAllProjects
            // 
            this.twAllProjects.Location = new System.Drawing.Point(12, 12);
            this.twAllProjects.Name = "twAllProjects";
            this.twAllProjects.Size = new System.Drawing.Size(449, 275);
            this.twAllProjects.TabIndex = 0;
            this.twAllProjects.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.twAllProjects_BeforeExpand);
            // 
            // btnCreateRoot
            // 
            this.btnCreateRoot.Location = new System.Drawing.Point(467, 12);
            this.btnCreateRoot.Name = "btnCreateRoot";
            this.btnCreateRoot.Size = new System.Drawing.Size(136, 23);
            this.btnCreateRoot.TabIndex = 1;
            this.btnCreateRoot.Text = "Создать в корне";
            this.btnCreateRoot.UseVisualStyleBackColor = true;
            this.btnCreateRoot.Click += new System.EventHandler(this.btnCreateRoot_Click);
            // 
            // btnSelectParent
            // 
            this.btnSelectParent.Location = new System.Drawing.Point(467, 259);
            this.btnSelectParent.Name = "btnSelectParent";
            this.btnSelectParent.Size = new System.Drawing.Size(136, 23);
            this.btnSelectParent.TabIndex = 2;
            this.btnSelectParent.Text = "ОК";
            this.btnSelectParent.UseVisualStyleBackColor = true;
            this.btnSelectParent.Click += new System.EventHandler(this.btnSelectParent_Click);
            // 
            // btnHide
            // 
            this.btnHide.Location = new System.Drawing.Point(467, 288);
            this.btnHide.Name = "btnHide";
            this.btnHide.Size = new System.Drawing.Size(136, 23);
            this.btnHide.TabIndex = 3;
            this.btnHide.Text = "Отмена";
            this.btnHide.UseVisualStyleBackColor = true;
            this.btnHide.Click += new System.EventHandler(this.btnHide_Click);
            // 
            // txtFindName
            // 
            this.txtFindName.Location = new System.Drawing.Point(60, 291);
            this.txtFindName.Name = "txtFindName";
            this.txtFindName.Size = new System.Drawing.Size(206, 20);
            this.txtFindName.TabIndex = 4;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 298);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(42, 13);
            this.label1.TabIndex = 5;
            this.label1.Text = "Поиск:";
            // 
            // btnFindProject
            // 
            this.btnFindProject.Location = new System.Drawing.Point(272, 289);
            this.btnFindProject.Name = "btnFindProject";
            this.btnFindProject.Size = new System.Drawing.Size(75, 23);
            this.btnFindProject.TabIndex = 6;
            this.btnFindProject.Text = "Найти";
            this.btnFindProject.UseVisualStyleBackColor = true;
            this.btnFindProject.Click += new System.EventHandler(this.btnFindProject_Click);
            // 
            // lblProgressInfo
            // 
            this.lblProgressInfo.AutoSize = true;
            this.lblProgressInfo.Location = new System.Drawing.Point(467, 152);
            this.lblProgressInfo.Name = "lblProgressInfo";
            this.lblProgressInfo.Size = new System.Drawing.Size(0, 13);
            this.lblProgressInfo.TabIndex = 7;
            // 
            // btnCreateTemplate
            // 
            this.btnCreateTemplate.Location = new System.Drawing.Point(467, 41);
            this.btnCreateTemplate.Name = "btnCreateTemplate";
            this.btnCreateTemplate.Size = new System.Drawing.Size(136, 23);
            this.btnCreateTemplate.TabIndex = 8;
            this.btnCreateTemplate.Text = "Создать шаблон";
            this.btnCreateTemplate.UseVisualStyleBackColor = true;
            this.btnCreateTemplate.Click += new System.EventHandler(this.btnCreateTemplate_Click);
            // 
            // ProjectsTree
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(615, 323);
            this.Controls.Add(this.btnCreateTemplate);
            this.Controls.Add(this.lblProgressInfo);
            this.Controls.Add(this.btnFindProject);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtFindName);
            this.Controls.Add(this.btnHide);
            this.Controls.Add(this.btnSelectParent);
            this.Controls.Add(this.btnCreateRoot);
            this.Controls.Add(this.twAllProjects);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProjectsTree";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Дерево проектов";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TreeView twAllProjects;
        private System.Windows.Forms.Button btnCreateRoot;
        private System.Windows.Forms.Button btnSelectParent;
        private System.Windows.Forms.Button btnHide;
        private System.Windows.Forms.TextBox txtFindName;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnFindProject;
        private System.Windows.Forms.Label lblProgressInfo;
        private System.Windows.Forms.Button btnCreateTemplate;
    }
}

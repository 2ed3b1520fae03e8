namespace Insight.PresentationLayer
{
    public partial class frmModelActionEdit : System.Windows.Forms.Form
    {
        public bool IsColumnInfoUpdated
        {
            get { return bIsColumnInfoUpdated; }
            set { bIsColumnInfoUpdated = value; }
        }

        public int ModelActionID
        {
            get { return modelActionID; }
            set { modelActionID = value; }
        }

        public Common.ActionType ModelActionType
        {
            get { return modelActionType; }
            set { modelActionType = value; }
        }

        public Common.EditModes ActionEditMode
        {
            get { return actionEditMode; }
            set { actionEditMode = value; }
        }

        public bool IsDirty
        {
            get { return isDirty; }
        }

        public bool IsCancelled
        {
            get { return isCancelled; }
        }

        public frmModelActionEdit(Common.EditModes mode, int modelActionID, int modelID, Common.ActionType actionType)
        {
            InitializeComponent();
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmModelActionEdit_KeyUp);
            modelActionType = actionType;

            switch (actionType)
            {
                case Common.ActionType.GetSource:
                    objCtrlGetSrc = new UserControls.uCtrlGetSource(mode, modelActionID, modelID);
                    objCtrlGetSrc.Dock = System.Windows.Forms.DockStyle.Fill;
                    this.AcceptButton = objCtrlGetSrc.ButtonSave;
                    this.Controls.Add(objCtrlGetSrc);
                    SetCaption(mode, objCtrlGetSrc.ActionName);
                    break;
                case Common.ActionType.Sort:
                    objCtrlSort = new UserControls.uCtrlSort(mode, modelActionID, modelID);
                    objCtrlSort.Dock = System.Windows.Forms.DockStyle.Fill;
                    this.AcceptButton = objCtrlSort.ButtonSave;
                    this.Controls.Add(objCtrlSort);
                    SetCaption(mode, objCtrlSort.ActionName);
                    break;
                case Common.ActionType.Destination:
                    objCtrlDestination = new UserControls.uCtrlDestination(mode, modelActionID, modelID);
                    objCtrlDestination.Dock = System.Windows.Forms.DockStyle.Fill;
                    this.AcceptButton = objCtrlDestination.ButtonSave;
                    this.Controls.Add(objCtrlDestination);
                    SetCaption(mode, objCtrlDestination.ActionName);
                    break;
                case Common.ActionType.Filter:
                    objCtrlFilter = new UserControls.uCtrlFilter(mode, modelActionID, modelID);
                    objCtrlFilter.Dock = System.Windows.Forms.DockStyle.Fill;
                    this.AcceptButton = objCtrlFilter.ButtonSave;
                    this.Controls.Add(objCtrlFilter);
                    SetCaption(mode, objCtrlFilter.ActionName);
                    break;
                case Common.ActionType.Aggregate:
                    objCtrlAggregate = new UserControls.uCtrlAggregate(mode, modelActionID, modelID);
                    objCtrlAggregate.Dock = System.Windows.Forms.DockStyle.Fill;
                    this.AcceptButton = objCtrlAggregate.ButtonSave;
                    this.Controls.Add(objCtrlAggregate);
                    SetCaption(mode, objCtrlAggregate.ActionName);
                    break;
                case Common.ActionType.Join:
                    objCtrlJoin = new UserControls.uCtrlJoin(mode, modelActionID, modelID);
                    objCtrlJoin.Dock = System.Windows.Forms.DockStyle.Fill;
                    this.AcceptButton = objCtrlJoin.ButtonSave;
                    this.Controls.Add(objCtrlJoin);
                    SetCaption(mode, objCtrlJoin.ActionName);
                    break;
                case Common.ActionType.Union:
                    objCtrlMerge = new UserControls.uCtrlUnion(mode, modelActionID, modelID);
                    objCtrlMerge.Dock = System.Windows.Forms.DockStyle.Fill;
                    this.AcceptButton = objCtrlMerge.ButtonSave;
                    this.Controls.Add(objCtrlMerge);
                    SetCaption(mode, objCtrlMerge.ActionName);
                    break;
                case Common.ActionType.UnionAll:
                    objCtrlMergeAll = new UserControls.uCtrlUnionAll(mode, modelActionID, modelID);
                    objCtrlMergeAll.Dock = System.Windows.Forms.DockStyle.Fill;
                    this.AcceptButton = objCtrlMergeAll.ButtonSave;

                    this.Controls.Add(objCtrlMergeAll);
                    SetCaption(mode, objCtrlMergeAll.ActionName);
                    break;
                case Common.ActionType.DerivedField:
                    objCtrlDerivedField = new UserControls.uCtrlDerivedField(mode, modelActionID, modelID);
                    objCtrlDerivedField.Dock = System.Windows.Forms.DockStyle.Fill;
                    this.AcceptButton = objCtrlDerivedField.ButtonSave;
                    this.Controls.Add(objCtrlDerivedField);
                    SetCaption(mode, objCtrlDerivedField.ActionName);
                    break;

            }

        }

        public frmModelActionEdit(Common.EditModes mode, int modelActionID, int modelID, Common.ActionType actionType, string strSourceName)
            : this(mode, modelActionID, modelID, actionType)
        {
            if (strSourceName != null && strSourceName != string.Empty)
            {
                switch (actionType)
                {
                    case Common.ActionType.Sort:
                        objCtrlSort.SetSourceProperty(strSourceName);
                        break;
                    case Common.ActionType.Destination:
                        objCtrlDestination.SetSourceProperty(strSourceName);
                        break;
                    case Common.ActionType.Filter:
                        objCtrlFilter.SetSourceProperty(strSourceName);
                        break;
                    case Common.ActionType.Aggregate:
                        objCtrlAggregate.SetSourceProperty(strSourceName);
                        break;
                    case Common.ActionType.Join:
                        objCtrlJoin.SetSourceProperty(strSourceName);
                        break;
                    case Common.ActionType.Union:
                        objCtrlMerge.Dock = System.Windows.Forms.DockStyle.Fill;
                        break;
                    case Common.ActionType.UnionAll:
                        objCtrlMergeAll.SetSourceProperty(strSourceName);
                        break;
                    case Common.ActionType.DerivedField:
                        objCtrlDerivedField.SetSourceProperty(strSourceName);
                        break;
                }
            }
        }

        void SetCaption(Common.EditModes modes, string actionName)
        {
            if (modes == Common.EditModes.Update)
            {
                this.Text = Properties.Resources.SourceCaptionEdit + " - " + actionName;
            }
            else
            {
                this.Text = Properties.Resources.SourceCaption;
            }
        }

        private void frmModelActionEdit_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Escape)
            {
                bool bIsDirty = false;

                switch (ModelActionType)
                {
                    case Common.ActionType.GetSource:
                        if (objCtrlGetSrc.isDirty)
                        {
                            bIsDirty = true;
                        }
                        break;
                    case Common.ActionType.Sort:
                        if (objCtrlSort.isDirty)
                        {
                            bIsDirty = true;
                        }
                        break;
                    case Common.ActionType.Destination:
                        if (objCtrlDestination.isDirty)
                        {
                            bIsDirty = true;
                        }
                        break;
                    case Common.ActionType.Aggregate:
                        if (objCtrlAggregate.isDirty)
                        {
                            bIsDirty = true;
                        }
                        break;
                    case Common.ActionType.Join:
                        if (objCtrlJoin.isDirty)
                        {
                            bIsDirty = true;
                        }
                        break;
                    case Common.ActionType.Filter:
                        if (objCtrlFilter.isDirty)
                        {
                            bIsDirty = true;
                        }
                        break;
                    case Common.ActionType.Union:
                        if (objCtrlMerge.isDirty)
                        {
                            bIsDirty = true;
                        }
                        break;
                    case Common.ActionType.UnionAll:
                        if (objCtrlMergeAll.isDirty)
                        {
                            bIsDirty = true;
                        }
                        break;
                    case Common.ActionType.DerivedField:
                        if (objCtrlDerivedField.isDirty)
                        {
                            bIsDirty = true;
                        }
                        break;
                    default:
                        break;
                }

                if (bIsDirty)
                {
                    isDirty = true;

                    System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show( Properties.Resources.FormCloseConfirmation,
                                                                                                     string.Empty,
                                                                                                     System.Windows.Forms.MessageBoxButtons.OKCancel,
                                                                                                     System.Windows.Forms.MessageBoxIcon.Question);

                    if (result == System.Windows.Forms.DialogResult.OK)
                    {
                        isCancelled = true;
                        this.Close();
                        return;
                    }
                    if (result == System.Windows.Forms.DialogResult.Cancel)
                    {
                        return;
                    }
                }
                else
                {
                    isDirty = false;
                    isCancelled = true;
                    this.Close();
                    return;
                }

            }
        }

        private void frmModelActionEdit_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            isCancelled = true;
            switch (ModelActionType)
            {
                case Common.ActionType.GetSource:
                    if (objCtrlGetSrc != null)
                    {

                        isCancelled = objCtrlGetSrc.IsCancelled;
                        if (!objCtrlGetSrc.IsCancelled)
                        {
                            this.modelActionID = objCtrlGetSrc.ModelActionID;
                            this.isDirty = objCtrlGetSrc.isDirty;
                            this.IsColumnInfoUpdated = objCtrlGetSrc.IsColumnInfoUpdated;
                        }
                    }
                    break;
                case Common.ActionType.Sort:
                    if (objCtrlSort != null)
                    {
                        isCancelled = objCtrlSort.IsCancelled;
                        if (!objCtrlSort.IsCancelled)
                        {
                            this.modelActionID = objCtrlSort.ModelActionID;
                            this.isDirty = objCtrlSort.isDirty;
                        }
                    }
                    break;
                case Common.ActionType.Destination:
                    if (objCtrlDestination != null)
                    {
                        isCancelled = objCtrlDestination.IsCancelled;
                        if (!objCtrlDestination.IsCancelled)
                        {
                            this.modelActionID = objCtrlDestination.ModelActionID;
                            this.isDirty = objCtrlDestination.isDirty;
                        }

                    }
                    break;
                case Common.ActionType.Aggregate:
                    if (objCtrlAggregate != null)
                    {
                        isCancelled = objCtrlAggregate.IsCancelled;
                        if (!objCtrlAggregate.IsCancelled)
                        {
                            this.modelActionID = objCtrlAggregate.ModelActionID;
                            this.isDirty = objCtrlAggregate.isDirty;
                        }
                    }
                    break;
                case Common.ActionType.Join:
                    if (objCtrlJoin != null)
                    {
                        isCancelled = objCtrlJoin.IsCancelled;
                        if (!objCtrlJoin.IsCancelled)
                        {
                            this.modelActionID = objCtrlJoin.ModelActionID;
                            this.isDirty = objCtrlJoin.isDirty;
                        }
                    }
                    break;
                case Common.ActionType.Filter:
                    if (objCtrlFilter != null)
                    {
                        isCancelled = objCtrlFilter.IsCancelled;
                        if (!objCtrlFilter.IsCancelled)
                        {
                            this.modelActionID = objCtrlFilter.ModelActionID;
                            this.isDirty = objCtrlFilter.isDirty;
                        }
                    }
                    break;
                case Common.ActionType.Union:
                    if (objCtrlMerge != null)
                    {
                        isCancelled = objCtrlMerge.IsCancelled;
                        if (!objCtrlMerge.IsCancelled)
                        {
                            this.modelActionID = objCtrlMerge.ModelActionID;
                            this.isDirty = objCtrlMerge.isDirty;
                        }
                    }
                    break;
                case Common.ActionType.UnionAll:
                    if (objCtrlMergeAll != null)
                    {
                        isCancelled = objCtrlMergeAll.IsCancelled;
                        if (!objCtrlMergeAll.IsCancelled)
                        {
                            this.modelActionID = objCtrlMergeAll.ModelActionID;
                            this.isDirty = objCtrlMergeAll.isDirty;
                        }
                    }
                    break;
                case Common.ActionType.DerivedField:
                    if (objCtrlDerivedField != null)
                    {
                        isCancelled = objCtrlDerivedField.IsCancelled;
                        if (!objCtrlDerivedField.IsCancelled)
                        {
                            this.modelActionID = objCtrlDerivedField.ModelActionID;
                            this.isDirty = objCtrlDerivedField.isDirty;
                        }
                    }
                    break;

            }

        }

        private void frmModelActionEdit_Load(object sender, System.EventArgs e)
        {
            modelActionID = 0;
            switch (ModelActionType)
            {
                case Common.ActionType.GetSource:
                    this.Height = Properties.Settings.Default.SourceActionWindowHeight;
                    this.Width = Properties.Settings.Default.SourceActionWindowWidth;
                    if (objCtrlGetSrc != null)
                    {
                        objCtrlGetSrc.ActionPropertyGrid.CaptionWidth = Properties.Settings.Default.SourceActionPropertyWidth;
                    }
                    break;
                case Common.ActionType.Sort:
                    this.Height = Properties.Settings.Default.SortActionWindowHeight;
                    this.Width = Properties.Settings.Default.SortActionWindowWidth;
                    if (objCtrlSort != null)
                    {
                        objCtrlSort.ActionPropertyGrid.CaptionWidth = Properties.Settings.Default.SortActionPropertyWidth;
                    }
                    break;
                case Common.ActionType.Destination:
                    this.Height = Properties.Settings.Default.DestActionWindowHeight;
                    this.Width = Properties.Settings.Default.DestActionWindowWidth;
                    if (objCtrlDestination != null)
                    {
                        objCtrlDestination.ActionPropertyGrid.CaptionWidth = Properties.Settings.Default.DestActionPropertyWidth;
                    }
                    break;
                case Common.ActionType.Aggregate:
                    this.Height = Properties.Settings.Default.AggregateActionWindowHeight;
                    this.Width = Properties.Settings.Default.AggregateActionWindowWidth;
                    if (objCtrlAggregate != null)
                    {
                        objCtrlAggregate.ActionPropertyGrid.CaptionWidth = Properties.Settings.Default.AggregateActionPropertyWidth;
                    }
                    break;
                case Common.ActionType.Join:
                    this.Height = Properties.Settings.Default.JoinActionWindowHeight;
                    this.Width = Properties.Settings.Default.JoinActionWindowWidth;
                    if (objCtrlJoin != null)
                    {
                        objCtrlJoin.ActionPropertyGrid.CaptionWidth = Properties.Settings.Default.JoinActionPropertyWidth;
                    }
                    break;
                case Common.ActionType.Filter:
                    this.Height = Properties.Settings.Default.FilterActionWindowHeight;
                    this.Width = Properties.Settings.Default.FilterActionWindowWidth;
                    if (objCtrlFilter != null)
                    {
                        objCtrlFilter.ActionPropertyGrid.CaptionWidth = Properties.Settings.Default.FilterActionPropertyWidth;
                    }
                    break;
                case Common.ActionType.UnionAll:
                    this.Height = Properties.Settings.Default.UnionActionWindowHeight;
                    this.Width = Properties.Settings.Default.UnionActionWindowWidth;
                    if (objCtrlMergeAll != null)
                    {
                        objCtrlMergeAll.ActionPropertyGrid.CaptionWidth = Properties.Settings.Default.UnionActionPropertyWidth;
                    }
                    break;
                case Common.ActionType.DerivedField:
                    this.Height = Properties.Settings.Default.DerivedActionWindowHeight;
                    this.Width = Properties.Settings.Default.DerivedActionWindowWidth;
                    if (objCtrlDerivedField != null)
                    {
                        objCtrlDerivedField.ActionPropertyGrid.CaptionWidth = Properties.Settings.Default.DerivedActionPropertyWidth;
                    }
                    break;
                default:
                    break;
            }

            if (this.Owner != null)
            {
                int x = this.Owner.Width - this.Width;
                x = (x > 1) ? (x / 2) : Location.X;

                int y = this.Owner.Height - this.Height;
                y = (y > 1) ? (y / 2) : Location.Y;

                Location = new System.Drawing.Point(x, y);
            }

            
        }

        private void frmModelActionEdit_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            switch (ModelActionType)
            {
                case Common.ActionType.GetSource:
                    Properties.Settings.Default.SourceActionWindowHeight = this.Height;
                    Properties.Settings.Default.SourceActionWindowWidth = this.Width;
                    if (objCtrlGetSrc != null)
                    {
                        Properties.Settings.Default.SourceActionPropertyWidth = objCtrlGetSrc.ActionPropertyGrid.CaptionWidth;
                    }
                    break;
                case Common.ActionType.Sort:
                    Properties.Settings.Default.SortActionWindowHeight = this.Height;
                    Properties.Settings.Default.SortActionWindowWidth = this.Width;
                    if (objCtrlSort != null)
                    {
                        Properties.Settings.Default.SortActionPropertyWidth = objCtrlSort.ActionPropertyGrid.CaptionWidth;
                    }
                    break;
                case Common.ActionType.Destination:
                    Properties.Settings.Default.DestActionWindowHeight = this.Height;
                    Properties.Settings.Default.DestActionWindowWidth = this.Width;
                    if (objCtrlDestination != null)
                    {
                        Properties.Settings.Default.DestActionPropertyWidth = objCtrlDestination.ActionPropertyGrid.CaptionWidth;
                    }
                    break;
                case Common.ActionType.Aggregate:
                    Properties.Settings.Default.AggregateActionWindowHeight = this.Height;
                    Properties.Settings.Default.AggregateActionWindowWidth = this.Width;
                    if (objCtrlAggregate != null)
                    {
                        Properties.Settings.Default.AggregateActionPropertyWidth = objCtrlAggregate.ActionPropertyGrid.CaptionWidth;
                    }
                    break;
                case Common.ActionType.Join:
                    Properties.Settings.Default.JoinActionWindowHeight = this.Height;
                    Properties.Settings.Default.JoinActionWindowWidth = this.Width;
                    if (objCtrlJoin != null)
                    {
                        Properties.Settings.Default.JoinActionPropertyWidth = objCtrlJoin.ActionPropertyGrid.CaptionWidth;
                    }
                    break;
                case Common.ActionType.Filter:
                    Properties.Settings.Default.FilterActionWindowHeight = this.Height;
                    Properties.Settings.Default.FilterActionWindowWidth = this.Width;
                    if (objCtrlFilter != null)
                    {
                        Properties.Settings.Default.FilterActionPropertyWidth = objCtrlFilter.ActionPropertyGrid.CaptionWidth;
                    }
                    break;
                case Common.ActionType.UnionAll:
                    Properties.Settings.Default.UnionActionWindowHeight = this.Height;
                    Properties.Settings.Default.UnionActionWindowWidth = this.Width;
                    if (objCtrlMergeAll != null)
                    {
                        Properties.Settings.Default.UnionActionPropertyWidth = objCtrlMergeAll.ActionPropertyGrid.CaptionWidth;
                    }
                    break;
                case Common.ActionType.DerivedField:
                    Properties.Settings.Default.DerivedActionWindowHeight = this.Height;
                    Properties.Settings.Default.DerivedActionWindowWidth = this.Width;
                    if (objCtrlDerivedField != null)
                    {
                        Properties.Settings.Default.DerivedActionPropertyWidth = objCtrlDerivedField.ActionPropertyGrid.CaptionWidth;
                    }
                    break;
                default:
                    break;
            }
            Properties.Settings.Default.Save();
        }

    }
}

/*
 * Runs a Windows Forms tool that holds up to ten entries, each with a name, a type and a level,
 * and lets the user place them on a 7 by 7 grid around a red center cell. Main starts MainForm,
 * whose constructor loads the entries from namelist.txt and builds a Main tab (label column, grid,
 * output list) and a Setting tab (one editable row per entry). Clicking a filled label selects an
 * entry in Input_Click, and clicking a grid cell then places it in Map_Click, which lists all
 * placed entries in the fixed cell sequence held in order. Double-clicking the Main page calls
 * chm, which switches every label between names and type-plus-level text. Returning to the Main
 * tab runs SaveData, which commits the Setting rows, clears all placements and rewrites the file.
 * All of this shares the parallel arrays allnames, typenames, id, lv and place, indexed by slot 0
 * to 9, plus selected and MODE.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using OrderMemory.Properties;
using System.Windows.Forms;

namespace OrderMemory{
	/// <summary>
	/// Designer-style form with an empty component container and the title Form1; Main starts
	/// MainForm instead of this class.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// 必要なデザイナ変数。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

		public Form1()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are disposed only on an explicit Dispose call, not from a
			// finalizer, while the base class is disposed in both cases.
			if( disposing )
			{
                if (components != null)
                {
                    components.Dispose();
                }
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "Form1";
        }
		#endregion
	}


    /// <summary>
    /// メイン メソッドで使用できるクラス
    /// </summary>
    /// 
	static class Program
	{
		/// <summary>
		/// アプリケーションのメイン エントリ ポイント
		/// </summary>
		[STAThread]
		static void Main()
		{
			// Visual styles and the text rendering default must be set before the first window is
			// created, which is why both calls come before Run.
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			// Run blocks until the MainForm closes, and returning from Main then ends the process.
			Application.Run(new MainForm());
		}
	}

    /// <summary>
    /// Its constructor opens a new MainForm modally, so constructing a BackForm blocks until that
    /// window closes, before the BackForm itself is ever shown.
    /// </summary>
    internal class BackForm : Form
    {
        public BackForm()
        {
            MainForm mainform = new MainForm();
            mainform.ShowDialog();
        }
    }

    /// <summary>
    /// 終了処理付きのメインフォーム
    /// </summary>
    internal class MainForm : Form
    {
        #region データ
        //　仲間モンスターのデータ配列

        // 登録できるモンスターの数
        const int registered = 7;

        // タブコントロール
        private TabControl tbC;
        private TabPage orderTab;
        private TabPage settingTab;

        // コントロール配置に使用する定数群
        const int tabHeight = 20;
        /// <summary>
        /// Layout constants in pixels; Input_Click and Map_Click invert positions built from Gap,
        /// LabelWidth, LabelHeight and MapSize, so changing these changes that index arithmetic
        /// too.
        /// </summary>
        const int ClientWidth = 600;
        const int ClientHeight = 300;
        const int Gap = 15;
        const int ButtonHeight = 30;
        const int chkw = 10;
        const int LabelWidth = 135;
        const int LabelHeight = 27;
        const int OutLabelHeight = 18;
        const int MapSize = 38;

        // コントロールの配列
        Label[] InputLabel = new Label[registered + 3];
        /// <summary>
        /// Every per-slot control array has registered + 3 = 10 entries, one per row, indexed by
        /// the same slot number as allnames and place.
        /// </summary>
        Label[] OutputLabel = new Label[registered + 3];
        CheckBox[] chk = new CheckBox[registered + 3];
        /// <summary>
        /// Grid cells are indexed row * 7 + column, so index 24 is the center at row 3, column 3.
        /// </summary>
        PictureBox[] MapPic = new PictureBox[7 * 7];
        Label[] indexLabel = new Label[4];
        CheckBox[] cb = new CheckBox[registered + 3];
        TextBox[] nameTextbox = new TextBox[registered + 3];
        ComboBox[] typeCombobox = new ComboBox[registered + 3];
        ComboBox[] lvCombobox = new ComboBox[registered + 3];

        //ボタンコントロール
        private Button resetButton;
        private Button checkButton;

        //画像Bitmap
        private Bitmap RedMap;
        private Bitmap BlackMap;
        private Bitmap WhiteMap;
        private Bitmap GrayMap;
        /// <summary>
        /// Pictures for type ids 1 to 7, stored at index id - 1.
        /// </summary>
        private Bitmap[] mnsMap = new Bitmap[7];

        // 選択しているLabelの番号
        int selected = -1;

        // Labelに表示させる名前の配列（野生モンスターの状態で使うため）
        public string[] allnames = new string[registered + 3];
        /// <summary>
        /// A slot is empty when allnames is null; id comes from NamesToID on the type text and lv
        /// from the level field.
        /// </summary>
        public string[] typenames = new string[registered + 3];
        public int[] id = new int[registered + 3];
        public int[] lv = new int[registered + 3];

        // モンスターが配置された場所
        int[] place = new int[registered + 3];
        // 行動順に並べた配置場所
        int[] order = { 23, 17, 31, 25, 16, 30, 22, 10, 38, 18, 32, 26, 9, 37, 15, 29, 21, 3, 45, 11, 39, 19, 33, 27 };

        /// <summary>
        /// Display mode: 0 shows each slot's name, 1 shows its type followed by LV and the level.
        /// chm toggles it, and ShowMonsters and Map_Click read it.
        /// </summary>
        int MODE = 0;

        #endregion

        /// <summary>
        /// Builds everything in one pass: it first defaults the slot arrays, then loads up to ten
        /// entries from the file, then creates both tabs' controls from that data. The file must be
        /// read before the controls are filled, because they copy from allnames.
        /// </summary>
        public MainForm()
        {
            Icon = Resources.icon;

            #region Init Fields

            // タブコントロールの設定
            this.orderTab = new TabPage(){
                Text = "Main",
                BackColor = Color.Bisque
            };
            this.settingTab = new TabPage(){
                Text = "Setting",
                BackColor = Color.Bisque
            };
            this.tbC = new TabControl(){
                Dock = DockStyle.Fill,
                SizeMode = TabSizeMode.Fixed,
                ItemSize = new Size(80, tabHeight),
            };

            // 初期化
            for (int i = 0; i < registered + 3; i++){
                // Every slot starts empty and unplaced; the file read below overwrites only as
                // many slots as the file has lines.
                this.allnames[i] = null;
                this.place[i] = -1;
                this.id[i] = -1;
                this.lv[i] = -1;
            }

            //フォーム
            this.Text = "Order Memory";
            this.BackColor = System.Drawing.Color.AntiqueWhite;
            // The height adds tabHeight so the tab strip does not take space from the 300 pixel
            // content area.
            this.ClientSize = new System.Drawing.Size(ClientWidth, ClientHeight + tabHeight);
            this.MaximizeBox = false;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            // Manual start position is what makes the fixed Location below take effect.
            this.StartPosition = FormStartPosition.Manual;
            this.Location = new System.Drawing.Point(400, 300);

            //イベントハンドラ
            this.orderTab.DoubleClick += new EventHandler(this.Change_Mode);
            // Fires when either tab is selected; SaveData acts only when the Main tab becomes
            // selected.
            this.tbC.SelectedIndexChanged += new EventHandler(this.SaveData);

            #endregion

            #region モンスターのデータ読み込み

            // The path is relative, so the file is looked up in the process's current working
            // directory. When it is missing, ten default entries are written, one per slot, each
            // as name, type and level separated by tabs.
            if (!File.Exists("./namelist.txt")) {
                //仲間モンスターデータがない場合は初期データをセットする
                MessageBox.Show("仲間モンスターデータがないので作成します", "アラート", MessageBoxButtons.OK);

                StreamWriter sw = new StreamWriter("./namelist.txt", false, System.Text.Encoding.GetEncoding("utf-8"));
                // 比モン、モンスター、LV で "\t"区切り
                sw.WriteLine("キラーマ１\tキラーマシン\t13");
                sw.WriteLine("キラーマ２\tキラーマシン\t13");
                sw.WriteLine("キラーマ３\tキラーマシン\t13");
                sw.WriteLine("キラーマ４\tキラーマシン\t13");
                sw.WriteLine("キラーマ５\tキラーマシン\t13");
                sw.WriteLine("キラーマ６\tキラーマシン\t13");
                sw.WriteLine("ホイミン１\tホイミスライム\t20");
                sw.WriteLine("ホイミン２\tホイミスライム\t20");
                sw.WriteLine("スモグル１\tスモールグール\t30");
                sw.WriteLine("キノコ１\tおばけキノコ\t13");
                sw.Close();
            }

            StreamReader sr = new StreamReader("namelist.txt", System.Text.Encoding.GetEncoding("utf-8"));

            // Stops at end of file or after ten lines, so any further lines are ignored. A line
            // with fewer than three tab-separated fields throws IndexOutOfRangeException, and a
            // non-integer level throws FormatException, both out of the constructor.
            for (int i = 0; !sr.EndOfStream && i < registered + 3; ++i)
            {
                string[] s = sr.ReadLine().Split('\t');
                this.allnames[i] = s[0];
                this.typenames[i] = s[1];
                // A type text that matches none of NamesToID's cases gives id 0.
                this.id[i] = NamesToID(s[1]);
                this.lv[i] = int.Parse(s[2]);
            }
            sr.Close();

            #endregion


            #region コントロール群の初期化

            //　各コントロールの間隔
            int LabelCellHeight = (ClientHeight - 3 * Gap - ButtonHeight) / (registered + 3);
            int IndexWidth = 40;
            int DataWidth = 200;
            int TypeWidth = 200;
            int lvWidth = 50;

            #region 設定画面
            // Column headers; each later column starts one Gap plus the earlier widths further
            // right, matching the x positions of the row controls below.
            indexLabel[0] = new Label(){
                Text = "on/off",
                Location = new Point(Gap, Gap),
                Size = new Size(IndexWidth, ButtonHeight),
                TextAlign = ContentAlignment.MiddleCenter,
            };
            indexLabel[1] = new Label(){
                Text = "モンスターの名前",
                Location = new Point(Gap * 2 + IndexWidth, Gap),
                Size = new Size(DataWidth, ButtonHeight),
                TextAlign = ContentAlignment.MiddleCenter,
            };
            indexLabel[2] = new Label(){
                Text = "モンスターの種類",
                Location = new Point(Gap * 3 + IndexWidth + DataWidth, Gap),
                Size = new Size(TypeWidth, ButtonHeight),
                TextAlign = ContentAlignment.MiddleCenter,
            };
            indexLabel[3] = new Label(){
                Text = "レベル",
                Location = new Point(Gap * 4 + IndexWidth + DataWidth + TypeWidth, Gap),
                Size = new Size(lvWidth, ButtonHeight),
                TextAlign = ContentAlignment.MiddleCenter,
            };

            string[] imns = { "キラーマシン", "スモールグール", "ホイミスライム", "おばけキノコ", "きとうし", "メイジももんじゃ", "さそりかまきり", "その他" };
            // Level choices 1 to 99 as text; the combobox still accepts typed text, which SaveData
            // checks with TryParse.
            string[] ilv = new string[99];
            for (int i = 0; i < 99; i++){
                ilv[i] = (i + 1).ToString();
            }
            // LabelCellHeight is (300 - 45 - 30) / 10 = 22 with integer division, so Setting row i
            // sits at y = 45 + 11 - 10 + 22 * i, which is 46 + 22 * i.
            for (int i = 0; i < registered + 3; i++){
                cb[i] = new CheckBox(){
                    Text = "",
                    Location = new Point(Gap + IndexWidth/2 - chkw, 45 + LabelCellHeight/2 - chkw + LabelCellHeight * i),
                    Width = Gap
                };
                nameTextbox[i] = new TextBox(){ 
                    Location = new Point(Gap * 2 + IndexWidth, 45 + LabelCellHeight/2 - chkw + LabelCellHeight * i), 
                    Size = new Size(DataWidth, LabelCellHeight)        
                };
                typeCombobox[i] = new ComboBox(){ 
                    Location = new Point(Gap * 3 + IndexWidth + DataWidth, 45 + LabelCellHeight/2 - chkw + LabelCellHeight * i), 
                    Size = new Size(TypeWidth, LabelCellHeight)
                };
                lvCombobox[i] = new ComboBox(){ 
                    Location = new Point(Gap * 4 + IndexWidth + DataWidth + TypeWidth, 45 + LabelCellHeight/2 - chkw + LabelCellHeight * i), 
                    Size = new Size(lvWidth, LabelCellHeight)
                };

                // The type list holds the same eight strings NamesToID matches, so any type picked
                // from the list maps to a nonzero id.
                typeCombobox[i].Items.AddRange(imns);
                lvCombobox[i].Items.AddRange(ilv);

                // データがあるならデータをセット
                if (this.allnames[i] != null){
                    cb[i].Checked = true;
                    nameTextbox[i].Text = this.allnames[i];
                    typeCombobox[i].Text = this.typenames[i];
                    lvCombobox[i].Text = this.lv[i].ToString();
                }
            }
            #endregion

            #region メイン画面

            // Input label i sits at y = 15 + 27 * i; Input_Click recovers i from that Top, e.g.
            // Top 69 gives (69 - 15) / 27 = 2.
            for (int i = 0; i < registered + 3; ++i){
                this.InputLabel[i] = new Label(){
                    Location = new Point(Gap, Gap + LabelHeight * i),
                    Width = LabelWidth - chkw,
                    Height = LabelHeight,
                    Font = new Font("メイリオ", 15f, System.Drawing.FontStyle.Regular),
                    TextAlign = ContentAlignment.MiddleLeft,
                    Padding = new Padding(8, 0, 0, 0),
                };
                // Empty slots get no Click handler here; ShowMonsters attaches one once a slot
                // gains a name.
                if (this.allnames[i] != null) {
                    this.InputLabel[i].Text = this.allnames[i];
                    this.InputLabel[i].BackColor = System.Drawing.Color.CornflowerBlue;
                    this.InputLabel[i].BorderStyle = BorderStyle.FixedSingle;

                    this.InputLabel[i].Click += new EventHandler(this.Input_Click);
                }
            }
            for (int i = 0; i < registered + 3; i++){
                // Tick boxes beside each label, shown only for filled slots and unticked by
                // Chk_Reset.
                this.chk[i] = new CheckBox(){
                    Text = "",
                    Location = new Point(LabelWidth + chkw, Gap + LabelHeight * i + 2),
                    Width = tabHeight,
                };
                if (this.allnames[i] == null){
                    this.chk[i].Visible = false;
                }
            }
            for (int i = 0; i < registered + 3; i++){
                // Output rows start at x = 45 + 135 + 266 = 446, clear of the grid, which ends at
                // 165 + 266 = 431. Row n shows the n-th placed slot in cell sequence, not slot n.
                this.OutputLabel[i] = new Label(){
                    Location = new Point(Gap * 3 + LabelWidth + 7 * MapSize, Gap + OutLabelHeight * i),
                    Width = LabelWidth,
                    Height = OutLabelHeight,
                    Font = new Font("メイリオ", 11f, System.Drawing.FontStyle.Regular),
                    TextAlign = ContentAlignment.MiddleLeft,
                    Padding = new Padding(8, 0, 0, 0),
                };
            }

            //Button
            this.resetButton = new Button(){
                BackColor = Color.Crimson,
                Text = "行動順リセット",
                Width = LabelWidth,
                Height = ButtonHeight,
                Location = new Point(Gap * 3 + LabelWidth + 7 * MapSize, Gap * 17),
            };
            // This button clears every placement, while the check button below only unticks the
            // boxes.
            this.resetButton.Click += new EventHandler(this.Order_Reset);
            this.checkButton = new Button(){
                BackColor = Color.Crimson,
                Text = "チェックリセット",
                Width = LabelWidth,
                Height = ButtonHeight,
                Location = new Point(Gap * 3 + LabelWidth + 7 * MapSize, Gap * 14),
            };
            this.checkButton.Click += new EventHandler(this.Chk_Reset);

            // Image読み込み
            this.BlackMap = Resources.black;
            this.WhiteMap = Resources.white;
            this.RedMap = Resources.red;
            this.GrayMap = Resources.gray;
            this.mnsMap[0] = Resources.km;
            this.mnsMap[1] = Resources.sm;
            this.mnsMap[2] = Resources.hm;
            this.mnsMap[3] = Resources.kn;
            this.mnsMap[4] = Resources.kt;
            this.mnsMap[5] = Resources.mm;
            this.mnsMap[6] = Resources.sk;

            // BitMapを配置
            for (int i = 0; i < 49; ++i){
                // Cell i sits at column i % 7 and row i / 7, from x 165 and y 15 in 38 pixel
                // steps; Map_Click inverts this.
                this.MapPic[i] = new PictureBox(){
                    Location = new Point(Gap * 2 + LabelWidth + (i % 7) * MapSize, Gap + (i / 7) * MapSize),
                    Size = new Size(MapSize, MapSize),
                    SizeMode = PictureBoxSizeMode.Zoom
                };
                // Center cell 24 is red and not clickable. Cells within Manhattan distance 3 of
                // the center, 24 in all, are white and clickable, and the rest are black. Example:
                // cell 9 is column 2, row 1, at distance 1 + 2 = 3, so it is white.
                if (i == 24){
                    MapPic[i].Image = RedMap;
                }
                else if ((Math.Abs(i % 7 - 3) + Math.Abs(i / 7 - 3)) < 4){
                    MapPic[i].Image = WhiteMap;
                    MapPic[i].Click += new EventHandler(this.Map_Click);
                }
                else{
                    MapPic[i].Image = BlackMap;
                }
            }
            #endregion

            #endregion

            // タブの追加
            this.settingTab.Controls.AddRange(this.indexLabel);
            this.settingTab.Controls.AddRange(this.nameTextbox);
            this.settingTab.Controls.AddRange(this.typeCombobox);
            this.settingTab.Controls.AddRange(this.lvCombobox);
            this.settingTab.Controls.AddRange(this.cb);
            this.orderTab.Controls.AddRange(this.InputLabel);
            this.orderTab.Controls.AddRange(this.OutputLabel);
            this.orderTab.Controls.AddRange(this.MapPic);
            this.orderTab.Controls.Add(this.resetButton);
            this.orderTab.Controls.Add(this.checkButton);
            this.orderTab.Controls.AddRange(this.chk);
            // Main is tab index 0 and Setting is index 1, which SaveData relies on.
            this.tbC.Controls.AddRange(new TabPage[] { this.orderTab, this.settingTab });

            // 完成したTabをセット
            this.Controls.Add(tbC);
        }

        /// <summary>
        /// モンスターの名前から番号に変換
        /// </summary>
        /// <param name="s">モンスターの名前</param>
        /// <returns>モンスターに対応する番号</returns>
        public int NamesToID(string s)
        {
            // Exact string match on the eight type names. Ids 1 to 7 select a grid picture and 100
            // is returned for the last case; any other text, including null, falls through to 0.
            switch (s){
                case "キラーマシン":
                    return 1;
                case "スモールグール":
                    return 2;
                case "ホイミスライム":
                    return 3;
                case "おばけキノコ":
                    return 4;
                case "きとうし":
                    return 5;
                case "メイジももんじゃ":
                    return 6;
                case "さそりかまきり":
                    return 7;
                case "その他":
                    return 100;
            }
            return 0;
        }
        #region イベントハンドラ

        /// <summary>
        /// SettingタブからMainタブに変わったときに呼ばれる処理
        /// 行動順リセット ＋ 仲間モンスター追加
        /// </summary>
        void SaveData(object Sender, EventArgs e){
            // Acts only when the Main tab becomes selected, so leaving Setting commits its rows.
            // oreset runs first and clears every placement, so grid positions do not survive a
            // visit to Setting.
            if (this.tbC.SelectedIndex == 0){
                oreset();
                for (int i = 0; i < registered + 3; i++){
                    // チェックボックスがチェックされていて かつ どれかのTextboxが空なら空データ(null)
                    if (cb[i].Checked){
                        // A ticked row with any empty field, or a level that is not a whole number,
                        // counts as an empty slot.
                        if (nameTextbox[i].Text == "" || typeCombobox[i].Text == "" || !int.TryParse(lvCombobox[i].Text, out int level)){
                            this.allnames[i] = null;
                            this.typenames[i] = null;
                            this.lv[i] = -1;
                            this.id[i] = 0;
                        }
                        else{
                            this.allnames[i] = nameTextbox[i].Text;
                            this.typenames[i] = typeCombobox[i].Text;
                            this.lv[i] = level;

                            this.id[i] = this.NamesToID(this.typenames[i]);
                        }
                    }
                    else{
                        // An unticked row becomes empty even if its fields are filled. The fields
                        // stay on screen, so ticking the row again restores it on the next switch
                        // back to Main.
                        this.allnames[i] = null;
                        this.typenames[i] = null;
                        this.lv[i] = -1;
                    }
                }

                // 仲間モンスターの情報を反映
                ShowMonsters();

                // ファイルへの書き込み
                StreamWriter sw = new StreamWriter("./namelist.txt", false, System.Text.Encoding.GetEncoding("utf-8"));
                // Only filled slots are written, in slot order. A blank row between filled ones is
                // therefore dropped, and later entries move up one slot on the next start.
                for (int i = 0; i < registered + 3; i++){
                    if (allnames[i] != null){
                        sw.WriteLine(allnames[i] + "\t" + typenames[i] + "\t" + lv[i]);
                    }
                }
                sw.Close();
            }
        }
        /// <summary>
        /// Redraws the Main tab's label column and tick boxes from the slot arrays, in the text
        /// format that MODE selects; the output list is left as it is.
        /// </summary>
        void ShowMonsters() {
            // チェックボックスの設定
            for (int i = 0; i < registered + 3; i++) {
                if (this.allnames[i] == null) {
                    this.chk[i].Visible = false;
                }
                else {
                    this.chk[i].Visible = true;
                }
            }

            if (MODE == 1) {
                for (int i = 0; i < registered + 3; i++) {
                    if (this.allnames[i] != null) {
                        this.InputLabel[i].Font = new System.Drawing.Font("メイリオ", 8f, System.Drawing.FontStyle.Regular);
                        this.InputLabel[i].Text = typenames[i] + "LV" + lv[i];
                        this.InputLabel[i].BackColor = System.Drawing.Color.CornflowerBlue;
                        // Removing before adding leaves exactly one handler attached, since
                        // removing a handler that is not attached does nothing.
                        this.InputLabel[i].Click -= new EventHandler(this.Input_Click);
                        this.InputLabel[i].Click += new EventHandler(this.Input_Click);
                    }
                    else {
                        // A slot that became empty keeps any handler it had, but Input_Click
                        // ignores clicks on empty slots.
                        this.InputLabel[i].Text = "";
                        this.InputLabel[i].BackColor = System.Drawing.Color.Transparent;
                        this.InputLabel[i].BorderStyle = BorderStyle.None;
                    }
                }
                return;
            }

            for (int i = 0; i < registered + 3; i++) {
                if (this.allnames[i] != null) {
                    this.InputLabel[i].Font = new System.Drawing.Font("メイリオ", 15f, System.Drawing.FontStyle.Regular);
                    this.InputLabel[i].Text = this.allnames[i];
                    this.InputLabel[i].BackColor = System.Drawing.Color.CornflowerBlue;
                    this.InputLabel[i].Click -= new EventHandler(this.Input_Click);
                    this.InputLabel[i].Click += new EventHandler(this.Input_Click);
                }
                else {
                    this.InputLabel[i].Text = "";
                    this.InputLabel[i].BackColor = System.Drawing.Color.Transparent;
                    this.InputLabel[i].BorderStyle = BorderStyle.None;
                }
            }
        }

        /// <summary>
        /// mainTabをダブルクリック時に呼ばれる処理
        /// 野生名と仲間名に切り替える
        /// </summary>
        void chm(){
            // Flips MODE and rewrites the filled labels, the fonts of all ten output rows, and the
            // output list in the new format.
            if (MODE == 0){
                MODE = 1;
                // ラベルを変更する
                for (int i = 0; i < registered + 3; i++){
                    if (this.allnames[i] != null){
                        this.InputLabel[i].Font = new System.Drawing.Font("メイリオ", 8f, System.Drawing.FontStyle.Regular);
                        this.InputLabel[i].Text = typenames[i] + "LV" + lv[i];
                    }
                    // Output rows are list positions, not slots, so every row gets the font.
                    this.OutputLabel[i].Font = new System.Drawing.Font("メイリオ", 8f, System.Drawing.FontStyle.Regular);
                }
                // 適切な順番を表示する
                int history = 0;
                // Walks order, and for each cell finds the slot placed there, so the output
                // follows the cell sequence, not slot numbers. Map_Click keeps at most one slot
                // per cell, so no more than ten rows are written.
                for (int i = 0; i < order.Length; ++i){
                    for (int j = 0; j < registered + 3; ++j){
                        if (place[j] == order[i]){
                            this.OutputLabel[history].Text = typenames[j] + "LV" + lv[j];
                            history++;
                        }
                    }
                }
            }
            else{
                MODE = 0;

                for (int i = 0; i < registered + 3; i++){
                    if (this.allnames[i] != null){
                        this.InputLabel[i].Font = new System.Drawing.Font("メイリオ", 15f, System.Drawing.FontStyle.Regular);
                        this.InputLabel[i].Text = this.allnames[i];
                    }
                    this.OutputLabel[i].Font = new System.Drawing.Font("メイリオ", 11f, System.Drawing.FontStyle.Regular);
                }

                // Same walk as above, this time writing names.
                int history = 0;
                for (int i = 0; i < order.Length; i++){
                    for (int j = 0; j < registered + 3; j++){
                        if (this.place[j] == this.order[i]){
                            this.OutputLabel[history].Text = this.allnames[j];
                            history++;
                        }
                    }
                }
            }
        }
        private void Change_Mode(System.Object sender, System.EventArgs e){
            chm();
        }

        /// <summary>
        /// 全部の設定を元通りに戻す
        /// </summary>
        void oreset(){
            // Clears placements and the output list, repaints the grid the same way the
            // constructor does, drops the selection and turns filled labels blue again. Slot data
            // and tick boxes are left untouched.
            for (int i = 0; i < registered + 3; i++){
                this.place[i] = -1;
                this.OutputLabel[i].Text = "";
            }
            // Map
            for (int i = 0; i < 49; ++i){
                // Must stay in step with the grid setup in the constructor. Handlers are not added
                // again because the set of clickable cells never changes.
                if (i == 24){
                    MapPic[i].Image = RedMap;
                }
                else if ((Math.Abs(i % 7 - 3) + Math.Abs(i / 7 - 3)) < 4){
                    MapPic[i].Image = WhiteMap;
                }
                else{
                    MapPic[i].Image = BlackMap;
                }
            }
            this.selected = -1;
            for (int i = 0; i < registered + 3; i++){
                if (this.allnames[i] != null){
                    this.InputLabel[i].BackColor = System.Drawing.Color.CornflowerBlue;
                }
            }
        }

        /// <summary>
        /// 行走チェックのリセット
        /// </summary>
        void Chk_Reset(System.Object sender, System.EventArgs e){
            // Only unticks the boxes; slots and placements are unchanged.
            for (int i = 0; i < registered + 3; i++){
                chk[i].Checked = false;
            }
        }

        /// <summary>
        /// 行動順のリセット
        /// </summary>
        void Order_Reset(System.Object sender, System.EventArgs e){
            oreset();
        }

        /// <summary>
        /// Places the selected slot on the clicked cell, displaces any slot already there, and
        /// rebuilds the output list in the current MODE.
        /// </summary>
        void Map_Click(object sender, EventArgs e){
            PictureBox a = sender as PictureBox;
            // With no slot selected, clicks on the grid do nothing.
            if (this.selected == -1){
                return;
            }
            // Recovers the cell index from the picture's position, so it must mirror the layout
            // formula in the constructor. Example: the cell at column 2, row 3 has Left 241 and
            // Top 129, giving (241 - 30 - 135) / 38 = 2 plus 7 * 114 / 38 = 21, which is index 23.
            int index = (a.Left - Gap * 2 - LabelWidth)/MapSize + 7 * (a.Top - Gap)/MapSize;
            this.MapPic[index].Image = GrayMap;

            // モンスターの種類に応じたBitMapを当てはめる
            // Only ids 1 to 7 have a picture, at mnsMap[id - 1]. Id 0 (unknown type) and 100 keep
            // the gray image set just above.
            if (this.id[this.selected] > 0 && this.id[this.selected] <= 7){
                this.MapPic[index].Image = this.mnsMap[this.id[this.selected] - 1];
            }

            // Any other slot on this cell loses its place, and the new picture drawn above
            // replaces its own. If the selected slot was already on this cell, its place is
            // cleared here too, so the check below does not turn the cell white.
            for (int i = 0; i < registered + 3; ++i){
                this.OutputLabel[i].Text = "";
                if (this.place[i] == index){
                    this.place[i] = -1;
                }
            }
            // Moving a slot frees its old cell, which turns white again.
            if (this.place[this.selected] != -1){
                this.MapPic[this.place[this.selected]].Image = WhiteMap;
            }
            // selected stays set afterwards, so further grid clicks keep moving the same slot.
            this.place[this.selected] = index;
            int n = 0;
            // order lists each of the 24 clickable cells once: the four cells one step from the
            // center, then the eight two steps away, then the twelve three steps away.
            for (int i = 0; i < order.Length; ++i){
                for (int j = 0; j < registered + 3; j++){
                    if (this.place[j] == order[i]){
                        if (this.MODE == 0){
                            this.OutputLabel[n].Text = this.allnames[j];
                        }
                        else{
                            this.OutputLabel[n].Text = typenames[j] + "LV" + lv[j];
                        }
                        ++n;
                    }
                }
            }
        }
        /// <summary>
        /// Selects a filled slot for placing. Every filled label turns blue, placed ones turn gray,
        /// and the clicked one turns red.
        /// </summary>
        void Input_Click(object sender, EventArgs e){ 
            Label a = sender as Label;
            // The slot number comes from the label's Top, e.g. Top 96 gives (96 - 15) / 27 = 3.
            if (this.allnames[(a.Top - Gap) / LabelHeight] != null)
            {
                for (int i = 0; i < registered + 3; ++i)
                {
                    if (this.allnames[i] != null){
                        this.InputLabel[i].BackColor = System.Drawing.Color.CornflowerBlue;
                    }
                    if (this.place[i] != -1){
                        this.InputLabel[i].BackColor = System.Drawing.Color.Gray;
                    }
                }
                a.BackColor = System.Drawing.Color.IndianRed;
                this.selected = (a.Top - Gap) / LabelHeight;
            }
        }

        /// <summary>
        /// Returns the magnitude of x. For int.MinValue the negation overflows without a check and
        /// returns the same negative value.
        /// </summary>
        int abs(int x){
            if (x < 0){
                return -x;
            }
            return x;
        }
        
        #endregion
	}
}

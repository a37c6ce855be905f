/*
 * Drives the application's main form through its private fields and protected event methods, with
 * no access beyond reflection. Each test gets a fresh GUID-named temp folder as the process
 * working directory, so the form reads and writes namelist.txt there. Start writes that file and
 * then calls Open, which builds and shows the form; Field, Place, Column, Cell and Species only
 * work after Open has set form. Dispose closes the form, restores the old working directory and
 * deletes the folder, in that order.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace OrderMemory.Tests
{
    /// <summary>
    /// Builds MainForm as Program.Main does, in a temporary working folder, and acts on it through
    /// the controls' own events as a click would.
    /// </summary>
    public class MainFormTests : IDisposable
    {
        /// <summary>
        /// NonPublic is included so that private fields of the form and the protected On* methods
        /// of Control can both be found.
        /// </summary>
        const BindingFlags Instance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        /// <summary>
        /// Passing true makes a missing assembly or type throw when the class is first used,
        /// instead of leaving a null that would fail later inside a test.
        /// </summary>
        static readonly Type MainFormType = Type.GetType("OrderMemory.MainForm, OrderMemory", true);

        readonly string oldDirectory = Environment.CurrentDirectory;
        /// <summary>
        /// The "N" format gives 32 hex digits with no dashes, so each test instance gets its own
        /// folder and tests cannot see each other's namelist.txt.
        /// </summary>
        readonly string directory = Path.Combine(Path.GetTempPath(), "OrderMemory.Tests." + Guid.NewGuid().ToString("N"));
        Form form;

        public MainFormTests()
        {
            Directory.CreateDirectory(directory);
            // The form is expected to find namelist.txt relative to the working directory, which
            // is why this is set before any form is created.
            Environment.CurrentDirectory = directory;
            Application.EnableVisualStyles();
        }

        public void Dispose()
        {
            if (form != null){
                form.Close();
                form.Dispose();
            }
            // The working directory is restored before the delete, because Windows will not delete
            // a folder that is the process's current directory.
            Environment.CurrentDirectory = oldDirectory;
            Directory.Delete(directory, true);
        }

        string NameList
        {
            get { return Path.Combine(directory, "namelist.txt"); }
        }

        /// <summary>
        /// Each argument becomes one line of the file, for example "A\tキラーマシン\t13": a name, a
        /// species and a level, separated by tabs.
        /// </summary>
        void Start(params string[] lines)
        {
            File.WriteAllLines(NameList, lines, Encoding.UTF8);
            Open();
        }

        void Open()
        {
            // The true argument lets Activator use a non-public parameterless constructor.
            form = (Form)Activator.CreateInstance(MainFormType, true);
            form.Show();
        }

        T Field<T>(string name)
        {
            // A misspelled field name makes GetField return null and this line throw, and a wrong
            // T fails the cast.
            return (T)MainFormType.GetField(name, Instance).GetValue(form);
        }

        static void Raise(Control control, string name)
        {
            // Invoking the protected OnClick or OnDoubleClick runs the control's handlers as a
            // real click would, without needing a mouse position on screen.
            typeof(Control).GetMethod("On" + name, Instance).Invoke(control, new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// The slot's input label is clicked first to select that monster, then the map cell is
        /// clicked to put it there.
        /// </summary>
        void Place(int slot, int cell)
        {
            Raise(Field<Label[]>("InputLabel")[slot], "Click");
            Raise(Field<PictureBox[]>("MapPic")[cell], "Click");
        }

        string[] Column(string name, int count)
        {
            Label[] labels = Field<Label[]>(name);
            string[] texts = new string[count];
            for (int i = 0; i < count; i++){
                texts[i] = labels[i].Text;
            }
            return texts;
        }

        Image Cell(int cell)
        {
            return Field<PictureBox[]>("MapPic")[cell].Image;
        }

        Image Species(int id)
        {
            // Species ids start at 1, so Species(1) is mnsMap[0].
            return Field<Bitmap[]>("mnsMap")[id - 1];
        }

        [Fact]
        public void Start_ListsTheNamesOfTheFile()
        {
            Start("A\tキラーマシン\t13", "B\tホイミスライム\t20");

            Assert.Equal(new[] { "A", "B", "" }, Column("InputLabel", 3));
            CheckBox[] turn = Field<CheckBox[]>("chk");
            Assert.True(turn[1].Visible);
            Assert.False(turn[2].Visible);
            // At start the map is not all white: cell 24 shows the red image and cell 0 the black
            // one.
            Assert.Same(Field<Bitmap>("RedMap"), Cell(24));
            Assert.Same(Field<Bitmap>("WhiteMap"), Cell(23));
            Assert.Same(Field<Bitmap>("BlackMap"), Cell(0));
        }

        [Fact]
        public void Start_WithoutFile_AlertsAndWritesTenDefaults()
        {
            string alert = null;
            // The alert is expected to open modally while Open runs. This Windows Forms timer
            // keeps ticking inside that dialog's message loop, finds the dialog by its title and
            // closes it so that Open can return.
            Timer timer = new Timer() { Interval = 100 };
            timer.Tick += (sender, e) => {
                foreach (Form open in Application.OpenForms){
                    if (open.Text == "アラート"){
                        alert = open.Text;
                        // The timer is stopped before the close so that a later tick cannot look
                        // for the dialog again.
                        timer.Stop();
                        open.Close();
                        return;
                    }
                }
            };
            timer.Start();

            Open();
            timer.Dispose();

            Assert.Equal("アラート", alert);
            string[] lines = File.ReadAllLines(NameList, Encoding.UTF8);
            Assert.Equal(10, lines.Length);
            // With no file, the form writes ten default lines, and the first and last are checked
            // word for word.
            Assert.Equal("キラーマ１\tキラーマシン\t13", lines[0]);
            Assert.Equal("キノコ１\tおばけキノコ\t13", lines[9]);
            Assert.Equal("キノコ１", Column("InputLabel", 10)[9]);
        }

        [Fact]
        public void Place_ShowsThePictureAndListsInActionOrder()
        {
            Start("A\tキラーマシン\t13", "B\tホイミスライム\t20");

            // A goes first to cell 17 and B to cell 23, but the order column lists B before A, so
            // that column does not follow the order of placement.
            Place(0, 17);
            Place(1, 23);
            Assert.Same(Species(1), Cell(17));
            Assert.Same(Species(3), Cell(23));
            Assert.Equal(new[] { "B", "A" }, Column("OutputLabel", 2));

            // A moves on: its old cell turns white.
            Place(0, 31);
            // After A moves, the order column still holds two names and the third row is empty, so
            // the move added no second row for A.
            Assert.Same(Field<Bitmap>("WhiteMap"), Cell(17));
            Assert.Same(Species(1), Cell(31));
            Assert.Equal(new[] { "B", "A", "" }, Column("OutputLabel", 3));
        }

        [Fact]
        public void Place_OnTakenCell_TakesItsPlaceAndLeavesNoStaleRow()
        {
            Start("A\tキラーマシン\t13", "B\tキラーマシン\t13", "C\tホイミスライム\t20");
            Place(0, 23);
            Place(1, 17);
            Place(2, 31);
            Assert.Equal(new[] { "A", "B", "C" }, Column("OutputLabel", 3));

            // C takes cell 23 from A, so A is dropped from the order and C's old cell 31 turns
            // white.
            Place(2, 23);

            Assert.Same(Species(3), Cell(23));
            Assert.Same(Field<Bitmap>("WhiteMap"), Cell(31));
            Assert.Equal(new[] { "C", "B", "" }, Column("OutputLabel", 3));
            // Switching to the species view must show the same two rows, proving the row that was
            // dropped does not come back.
            Raise(Field<TabPage>("orderTab"), "DoubleClick");
            Assert.Equal(new[] { "ホイミスライムLV20", "キラーマシンLV13", "" }, Column("OutputLabel", 3));
        }

        [Fact]
        public void Place_SpeciesOutsideTheList_ShowsGray()
        {
            Start("A\tスライム\t5", "B\tその他\t5");

            // Neither species is among those that have a picture, so both cells use the gray
            // image.
            Place(0, 23);
            Place(1, 17);

            Assert.Same(Field<Bitmap>("GrayMap"), Cell(23));
            Assert.Same(Field<Bitmap>("GrayMap"), Cell(17));
        }

        [Fact]
        public void Place_WithNoMonsterSelected_DoesNothing()
        {
            Start("A\tキラーマシン\t13");

            // No input label was clicked first, so this click has no monster to place.
            Raise(Field<PictureBox[]>("MapPic")[23], "Click");

            Assert.Same(Field<Bitmap>("WhiteMap"), Cell(23));
            Assert.Equal("", Column("OutputLabel", 1)[0]);
        }

        [Fact]
        public void View_DoubleClick_SwitchesBothColumns()
        {
            Start("A\tキラーマシン\t13", "B\tホイミスライム\t20");
            Place(0, 17);
            TabPage main = Field<TabPage>("orderTab");

            Raise(main, "DoubleClick");
            Assert.Equal(new[] { "キラーマシンLV13", "ホイミスライムLV20" }, Column("InputLabel", 2));
            Assert.Equal("キラーマシンLV13", Column("OutputLabel", 1)[0]);
            // A monster placed in this view is listed by species too.
            Place(1, 23);
            Assert.Equal(new[] { "ホイミスライムLV20", "キラーマシンLV13" }, Column("OutputLabel", 2));

            Raise(main, "DoubleClick");
            Assert.Equal(new[] { "A", "B" }, Column("InputLabel", 2));
            Assert.Equal(new[] { "B", "A" }, Column("OutputLabel", 2));
        }

        [Fact]
        public void TurnBoxes_CheckReset_UnticksThemAll()
        {
            Start("A\tキラーマシン\t13", "B\tホイミスライム\t20");
            Place(0, 17);
            CheckBox[] turn = Field<CheckBox[]>("chk");
            turn[0].Checked = true;
            turn[1].Checked = true;

            // Only the turn boxes are reset; the picture on cell 17 stays.
            Field<Button>("checkButton").PerformClick();

            Assert.False(turn[0].Checked);
            Assert.False(turn[1].Checked);
            Assert.Same(Species(1), Cell(17));
        }

        [Fact]
        public void OrderReset_ClearsMapOrderAndSelection()
        {
            Start("A\tキラーマシン\t13");
            Place(0, 17);

            Field<Button>("resetButton").PerformClick();

            Assert.Same(Field<Bitmap>("WhiteMap"), Cell(17));
            Assert.Equal("", Column("OutputLabel", 1)[0]);
            // A click on the map after the reset places nothing, which shows the reset also
            // cleared the selected monster.
            Raise(Field<PictureBox[]>("MapPic")[23], "Click");
            Assert.Same(Field<Bitmap>("WhiteMap"), Cell(23));
        }

        [Fact]
        public void Settings_BackToMain_AppliesClearsMapAndRewritesFile()
        {
            Start("A\tキラーマシン\t13");
            Place(0, 17);
            TabControl tabs = Field<TabControl>("tbC");

            // Changes are applied only when the tab control goes back to index 0; the edits below
            // do nothing until then.
            tabs.SelectedIndex = 1;
            Field<TextBox[]>("nameTextbox")[0].Text = "Z";
            Field<CheckBox[]>("cb")[2].Checked = true;
            Field<TextBox[]>("nameTextbox")[2].Text = "D";
            Field<ComboBox[]>("typeCombobox")[2].Text = "きとうし";
            Field<ComboBox[]>("lvCombobox")[2].Text = "5";
            tabs.SelectedIndex = 0;

            // Row 1 was never ticked or filled, so its slot is empty, while row 2, now ticked,
            // fills slot 2.
            Assert.Equal(new[] { "Z", "", "D" }, Column("InputLabel", 3));
            Assert.True(Field<CheckBox[]>("chk")[2].Visible);
            Assert.Same(Field<Bitmap>("WhiteMap"), Cell(17));
            Assert.Equal("", Column("OutputLabel", 1)[0]);
            // The file is rewritten with only the usable rows, so two lines remain although slot 1
            // is empty.
            Assert.Equal(new[] { "Z\tキラーマシン\t13", "D\tきとうし\t5" }, File.ReadAllLines(NameList, Encoding.UTF8));
            Place(2, 23);
            // The species typed into row 2 gets its own picture, Species(5), once it is placed.
            Assert.Same(Species(5), Cell(23));
        }

        [Fact]
        public void Settings_TickedRowWithEmptyFieldOrBadLevelOrUntickedRow_BecomesEmptySlot()
        {
            Start("A\tキラーマシン\t13", "B\tホイミスライム\t20", "C\tおばけキノコ\t13", "D\tきとうし\t5");
            TabControl tabs = Field<TabControl>("tbC");

            tabs.SelectedIndex = 1;
            // An empty level, an unticked row and the non-numeric level "abc" each turn their row
            // into an empty slot.
            Field<ComboBox[]>("lvCombobox")[0].Text = "";
            Field<CheckBox[]>("cb")[2].Checked = false;
            Field<ComboBox[]>("lvCombobox")[3].Text = "abc";
            tabs.SelectedIndex = 0;

            Assert.Equal(new[] { "", "B", "", "" }, Column("InputLabel", 4));
            CheckBox[] turn = Field<CheckBox[]>("chk");
            Assert.False(turn[0].Visible);
            Assert.False(turn[2].Visible);
            Assert.False(turn[3].Visible);
            // Only B passes all the checks, so it is the only line written back to the file.
            Assert.Equal(new[] { "B\tホイミスライム\t20" }, File.ReadAllLines(NameList, Encoding.UTF8));
        }
    }
}

/*
 * Tests an explorer bar, a data grid wrapper and a time editor by hosting each in a shown form and
 * driving it the way a user would. Child controls are found by walking the control tree. Input is
 * simulated with button clicks, a reflected protected call and a timer that answers dialogs.
 * Results are read back from events, the inner DataGridView, rendered pixels and the exported
 * file. Events and LayOut give both grid tests the same three rows and the same column setup.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using UiControls;
using Xunit;

namespace SiteManager.Tests
{
    public class UiControlsTests
    {
        /// <summary>
        /// The control fills a 700x400 form that is shown, and DoEvents pumps pending messages so
        /// child controls exist and are laid out before any assertion. Callers wrap the returned
        /// form in using, so disposing it also disposes the hosted control.
        /// </summary>
        private static Form Show(Control control)
        {
            Form form = new Form { Size = new Size(700, 400) };
            control.Dock = DockStyle.Fill;
            form.Controls.Add(control);
            form.Show();
            Application.DoEvents();
            return form;
        }

        /// <summary>
        /// Walks the tree depth-first: each child is yielded before its descendants, and the root
        /// itself is never yielded.
        /// </summary>
        private static IEnumerable<Control> All(Control root)
        {
            foreach (Control c in root.Controls)
            {
                yield return c;
                foreach (Control d in All(c)) yield return d;
            }
        }

        /// <summary>
        /// Matches the exact text anywhere below the bar and returns null when no button shows it,
        /// which is how the tests check that hidden groups and collapsed items are not rendered.
        /// </summary>
        private static Button BarButton(Control bar, string text)
        {
            return All(bar).OfType<Button>().FirstOrDefault(b => b.Text == text);
        }

        [Fact]
        public void ExplorerBarShowsGroupsByKeyAndReportsClicks()
        {
            ExplorerBar bar = new ExplorerBar();
            ExplorerGroup sites = bar.AddGroup("SITE_LIST", "Sites", "home.png");
            sites.CanCollapse = false;
            sites.AddItem("HELP", "Help", "support.png");
            ExplorerGroup site = bar.AddGroup("CURRENT_SITE", "Current site", "database.png");
            site.AddItem("SITE_DETAILS", "Details", "network.png");
            site.Visible = false;
            using (Show(bar))
            {
                Assert.Null(BarButton(bar, "Current site"));
                Assert.Null(BarButton(bar, "Details"));
                bar.Groups["CURRENT_SITE"].Visible = true;
                bar.Groups["CURRENT_SITE"].Items["SITE_DETAILS"].Text = "Site details";

                ExplorerItem clicked = null;
                ExplorerGroup header = null;
                bar.ItemClick += (s, e) => clicked = e.Value;
                bar.GroupClick += (s, e) => header = e.Value;
                BarButton(bar, "Site details").PerformClick();
                Assert.Equal("SITE_DETAILS", clicked.Key);
                Assert.Equal("CURRENT_SITE", clicked.Group.Key);

                // A header click collapses its group, unless the group may not collapse.
                BarButton(bar, "Sites").PerformClick();
                Assert.Same(sites, header);
                // The Help button survives the header click because CanCollapse was set to false
                // on this group.
                Assert.NotNull(BarButton(bar, "Help"));
                BarButton(bar, "Current site").PerformClick();
                Assert.Same(site, header);
                // The Current site group may collapse, so the header click removes its item's
                // button.
                Assert.Null(BarButton(bar, "Site details"));
            }
        }

        /// <summary>
        /// Dates rise with ID, so a newest-first sort puts ID 3 at row 0, ID 2 at row 1 and ID 1 at
        /// row 2.
        /// </summary>
        private static DataTable Events()
        {
            DataTable table = new DataTable();
            table.Columns.Add("ID", typeof(int));
            table.Columns.Add("EventDate", typeof(DateTime));
            table.Columns.Add("EventTypeId", typeof(int));
            table.Columns.Add("UserName", typeof(string));
            table.Columns.Add("UserId", typeof(int));
            table.Rows.Add(1, new DateTime(2024, 3, 1, 8, 30, 0), 1, "Rossi", 10);
            table.Rows.Add(2, new DateTime(2024, 3, 2, 9, 15, 0), 2, "Bianchi", 11);
            table.Rows.Add(3, new DateTime(2024, 3, 3, 17, 45, 0), 1, "Verdi", 12);
            return table;
        }

        /// <summary>
        /// The value list makes EventTypeId show Granted for 1 and Denied for 2, and the Date
        /// column uses the "G" date format. UserId is hidden, and UserName gets no appearance call,
        /// so it keeps its own name as its header.
        /// </summary>
        private static void LayOut(RichGrid grid)
        {
            grid.SetColumnValueList("EventTypeId", new List<KeyValuePair<int, string>> {
                new KeyValuePair<int, string>(1, "Granted"), new KeyValuePair<int, string>(2, "Denied") });
            grid.SetColumnAppearance("ID", true, "Id", 50, RichGridAlignment.Center, RichGridAlignment.Right, string.Empty);
            grid.SetColumnAppearance("EventDate", true, "Date", 150, RichGridAlignment.Center, RichGridAlignment.Center, "G");
            grid.SetColumnAppearance("EventTypeId", true, "Event", 120, RichGridAlignment.Center, RichGridAlignment.Left, string.Empty);
            grid.SetColumnAppearance("UserId", false, string.Empty, 100, RichGridAlignment.Center, RichGridAlignment.Center, string.Empty);
            grid.SortByColumn("EventDate", false);
        }

        [Fact]
        public void RichGridLaysOutADataTableColoursConditionsAndSelectsRows()
        {
            // The positive colour stays at its default, dark green.
            RichGrid grid = new RichGrid { NegativeColor = Color.Red };
            using (Show(grid))
            {
                DataTable table = Events();
                grid.DataSource = table;
                LayOut(grid);
                // The conditions name the displayed texts Granted and Denied rather than the
                // stored values 1 and 2.
                grid.SetColumnConditionalAppearance("EventTypeId");
                grid.AddFormatCondition(ConditionType.Positive, "Granted");
                grid.AddFormatCondition(ConditionType.Negative, "Denied");
                int activations = 0, doubleClicks = 0;
                grid.ActiveRowChanged += s => activations++;
                grid.DoubleClickRow += s => doubleClicks++;

                Assert.Same(table, grid.DataSource);
                // The names follow the table's column order and include the hidden UserId.
                Assert.Equal(new[] { "ID", "EventDate", "EventTypeId", "UserName", "UserId" }, grid.ColumnNames);
                DataGridView view = All(grid).OfType<DataGridView>().Single();
                Assert.False(view.Columns["UserId"].Visible);
                Assert.Equal("Date", view.Columns["EventDate"].HeaderText);
                Assert.Equal(150, view.Columns["EventDate"].Width);

                // Sorted by date, newest first; the key is matched without case.
                Assert.True(grid.SelectRowByColumnValue("id", "2"));
                Assert.Equal(2, grid.GetActiveRowColumnValue("Id"));
                Assert.Equal(new object[] { "Bianchi" }, grid.GetSelectedRowsColumnValues("UserName"));
                // ID 2 lands at index 1 because the sort placed ID 3 at index 0.
                Assert.Equal(1, view.CurrentRow.Index);
                Assert.True(activations > 0);
                // OnCellDoubleClick is protected, so reflection raises a double click on column 0
                // of row 1 without any mouse input.
                typeof(DataGridView).GetMethod("OnCellDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(view, new object[] { new DataGridViewCellEventArgs(0, 1) });
                Assert.Equal(1, doubleClicks);

                // The condition colours the cells of its column only, by the text they show.
                using (Bitmap shot = new Bitmap(view.Width, view.Height))
                {
                    // The grid is drawn to a bitmap, and each cell is sampled 4 pixels in from its
                    // right edge and 3 below its top, away from the text of short values.
                    view.DrawToBitmap(shot, new Rectangle(Point.Empty, view.Size));
                    Func<int, string, Color> at = (row, column) =>
                    {
                        Rectangle cell = view.GetCellDisplayRectangle(view.Columns[column].Index, row, false);
                        return shot.GetPixel(cell.Right - 4, cell.Top + 3);
                    };
                    // Row 0 is ID 3 with type 1, shown as Granted, so it gets the positive colour;
                    // row 1 is ID 2 shown as Denied, so it is red.
                    Assert.Equal(Color.DarkGreen.ToArgb(), at(0, "EventTypeId").ToArgb());
                    Assert.Equal(Color.Red.ToArgb(), at(1, "EventTypeId").ToArgb());
                    Assert.NotEqual(Color.DarkGreen.ToArgb(), at(0, "UserName").ToArgb());
                }
            }
        }

        /// <summary>Answers the save dialog with the given file, and closes and records message boxes.</summary>
        private static Timer AnswerDialogs(string fileName, List<string> messages)
        {
            // A Windows Forms timer ticks on the UI thread, so it keeps running while a modal
            // dialog pumps messages inside ExportToCsv. Disposing the returned timer through using
            // stops it.
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                foreach (Form open in Application.OpenForms.Cast<Form>().ToList())
                {
                    Button accept = open.AcceptButton as Button;
                    // A form with an accept button and a plain editable ComboBox, of exactly that
                    // type, is taken to be the save dialog.
                    ComboBox name = All(open).OfType<ComboBox>().FirstOrDefault(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown);
                    if (accept != null && name != null)
                    {
                        name.Text = fileName;
                        accept.PerformClick();
                    }
                    else if (open.Modal)
                    {
                        // Any other modal form has its caption recorded and is then closed, so the
                        // export can continue.
                        messages.Add(open.Text);
                        open.Close();
                    }
                }
            };
            timer.Start();
            return timer;
        }

        [Fact]
        public void RichGridExportsItsColumnsToCsvAsShown()
        {
            RichGrid grid = new RichGrid();
            // The same temp path is used for the first and last exports and is checked only after
            // the last.
            string file = Path.Combine(Path.GetTempPath(), "richgrid-export.csv");
            List<string> messages = new List<string>();
            string empty;
            using (Show(grid))
            {
                // A table without columns gives an empty file.
                grid.DataSource = new DataTable();
                using (AnswerDialogs(file, messages))
                    grid.ExportToCsv();
                empty = File.ReadAllText(file);
                File.Delete(file);
                // A folder cannot be written as a file.
                string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "richgrid-folder.csv")).FullName;
                using (AnswerDialogs(folder, messages))
                    grid.ExportToCsv();
                Directory.Delete(folder);
                DataTable table = Events();
                // The embedded quotes must come out doubled, giving "Verdi ""Jr""" in the file.
                table.Rows[2]["UserName"] = "Verdi \"Jr\"";
                grid.DataSource = table;
                LayOut(grid);
                using (AnswerDialogs(file, messages))
                    grid.ExportToCsv();
            }
            // Splitting on '\n' gives exactly four parts, a header and three rows. lines[0]
            // matching exactly shows the lines carry no '\r', and the last row has no trailing
            // newline.
            string[] lines = File.ReadAllText(file).Split('\n');
            File.Delete(file);
            Assert.Equal(string.Empty, empty);
            // The empty table still reports "Export completed", so only the folder target fails.
            Assert.Equal(new[] { "Export completed", "I/O error", "Export completed" }, messages);
            Assert.Equal("\"Id\",\"Date\",\"Event\",\"UserName\",\"UserId\"", lines[0]);
            // The first data row is the newest, ID 3. Its date uses the "G" format and its event
            // shows the display text Granted, so the export writes what the grid shows.
            Assert.Equal(string.Format("\"3\",\"{0}\",\"Granted\",\"Verdi \"\"Jr\"\"\",\"12\"", new DateTime(2024, 3, 3, 17, 45, 0).ToString("G")), lines[1]);
            Assert.Equal(4, lines.Length);
        }

        [Fact]
        public void TimeSpanEditorKeepsItsTimeAboveTheMinimumAndReportsChanges()
        {
            TimeSpanEditor editor = new TimeSpanEditor();
            List<TimeSpan> changes = new List<TimeSpan>();
            editor.TimeValueChanged += (s, e) => changes.Add(e.Value);
            // Each assignment raises TimeValueChanged, and the event carries the value the editor
            // now holds.
            editor.TimeValue = new TimeSpan(13, 45, 0);
            Assert.Equal(new TimeSpan(13, 45, 0), editor.TimeValue);
            Assert.Equal(new TimeSpan(13, 45, 0), changes.Last());

            editor.MinTimeValue = new TimeSpan(8, 0, 0);
            // The value is below the new minimum of 8:00, so the editor holds 8:00 and the event
            // reports that clamped value.
            editor.TimeValue = new TimeSpan(6, 30, 0);
            Assert.Equal(new TimeSpan(8, 0, 0), editor.TimeValue);
            Assert.Equal(new TimeSpan(8, 0, 0), changes.Last());
        }
    }
}

/*
 * Builds a debug screen that edits save values and jumps to game states. The constructor first
 * builds and lays out every widget through InitializeWidget, which calls SetWidgetLayout and then
 * UpdateLanguage. It then replaces their placeholder texts with live values and attaches the event
 * handlers. The handlers write straight into libdef.g_pSaveData.save_sys_data, pick the next menu
 * through GameMenu.g_Menu.NextMenu, or ask a child TestTask to show a message chosen from the
 * UIStringID values. Other code sees this screen's state through the static flags isTest and
 * isNormal, and DefaultValue resets a group of static puzzle settings to fixed numbers.
 */
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.HighLevel.UI;

namespace Mellavia
{
    /// <summary>
    /// A UI scene built from one panel of labels, text fields, check boxes, buttons and a popup
    /// list. Its handlers change shared game state directly, with no separate model object in
    /// between.
    /// </summary>
    public class TestScene : Sce.PlayStation.HighLevel.UI.Scene, IMenuScene, IDisposable
    {
        /// <summary>
        /// Holds the state of CheckBox_2 between clicks. It is passed with the message id when
        /// Button_5 starts a message.
        /// </summary>
        private bool bMenu = false;
        /// <summary>
        /// The popup index last chosen while no message was showing. It starts at 0, so Button_5
        /// sends the first UIStringID entry if the list was never touched.
        /// </summary>
        private int id = 0;
        /// <summary>
        /// The constructor must run its steps in this order. InitializeWidget fills the widgets
        /// with placeholder text through UpdateLanguage, so the live save values and the enum list
        /// are written only after it returns. The handlers are attached after the starting values
        /// are set.
        /// </summary>
        public TestScene(Task parent)
        {
            // The task is created before InitializeWidget because the popup, CheckBox_2 and
            // Button_5 handlers all check its IsMessage state.
            testTask = new TestTask();
            parent.TaskAddChild(testTask);
            // Stays true until Button_1 clears it. It is static, so any other code can read it
            // without holding a reference to this scene.
            TestScene.isTest = true;
            InitializeWidget();

            // Drops the single empty item that UpdateLanguage added. The popup then lists every
            // UIStringID name in the order Enum.GetValues returns, which is the order of the
            // underlying values.
            PopupList_1.ListItems.Clear();
            foreach (UIStringID enName01 in Enum.GetValues(typeof(UIStringID)))
            {
                string str0 = Enum.GetName(typeof(UIStringID), enName01);
                PopupList_1.ListItems.Add(str0);
            }
            // The choice is ignored while testTask reports an active message. The selection shown
            // can then differ from the id that Button_5 will send.
            PopupList_1.SelectionChanged += (object sender, PopupSelectionChangedEventArgs e) =>
            {
                if (testTask.IsMessage()) return;

                // The index is later cast straight to UIStringID. The item at position n is sent
                // as value n, which matches the listed name when the enum's values run 0, 1, 2 in
                // order.
                id = PopupList_1.SelectedIndex;
            };

            // The check box starts in step with bMenu, which is false when the scene is created.
            CheckBox_2.Checked = bMenu;
            CheckBox_2.CheckedChanged += (object sender, TouchEventArgs e) =>
            {
                if (testTask.IsMessage()) return;

                bMenu = CheckBox_2.Checked;
            };
            // Asks the task to show the chosen message, with bMenu as its second argument. The
            // request is dropped while a message is already showing.
            Button_5.ButtonAction += (object sender, TouchEventArgs e) =>
            {
                if (testTask.IsMessage()) return;

                testTask.BeginMessage((UIStringID)id, bMenu);
            };

            // The text is set before TextChanged is subscribed, so filling in the starting value
            // does not run the parse handler.
            EditableText_1.Text = libdef.g_pSaveData.save_sys_data.heroNum.ToString();
            // Parses the new text and stores it clamped to 0..200. For example, "250" stores 200
            // and "-3" stores 0. The field keeps the typed text, because only the stored value is
            // clamped.
            EditableText_1.TextChanged += (object sender, TextChangedEventArgs e) =>
            {
                try
                {
                    int num = Int32.Parse(e.NewText);
                    if(num < 0) num = 0;
                    if (num > 200) num = 200;
                    libdef.g_pSaveData.save_sys_data.heroNum = num;
                }
                catch
                {
                    EditableText_1.Text = e.OldText;
                }
            };
            // Same pattern as the field above, with the range 0..6. For example, "9" stores 6.
            EditableText_2.Text = libdef.g_pSaveData.save_sys_data.training.ToString();
            EditableText_2.TextChanged += (object sender, TextChangedEventArgs e) =>
            {
                try
                {
                    int num = Int32.Parse(e.NewText);
                    if (num < 0) num = 0;
                    if (num > 6) num = 6;
                    libdef.g_pSaveData.save_sys_data.training = num;
                }
                catch
                {
                    EditableText_2.Text = e.OldText;
                }
            };

            // The check box shows the saved flag, and every toggle writes it back at once. Unlike
            // CheckBox_2, this one has no IsMessage guard.
            CheckBox_1.Checked = libdef.g_pSaveData.save_sys_data.isOpen;
            CheckBox_1.CheckedChanged += (object sender, TouchEventArgs e) =>
            {
                libdef.g_pSaveData.save_sys_data.isOpen = CheckBox_1.Checked;
            };

            // Leaves the test screen. It clears isTest, requests the mode select menu and writes
            // the save data. This is the only handler here that calls SaveData.Save, so edits made
            // with the other controls are saved through this path.
            Button_1.ButtonAction += (object sender, TouchEventArgs e) =>
            {
                TestScene.isTest = false;

                GameMenu.g_Menu.NextMenu = GameMenu.MenuType.MODESELECT;
                SaveData.Save();
            };
            // Resets the three edited save fields in memory and then refreshes their widgets, so
            // the screen matches the data. Nothing is written to storage until a later save.
            Button_2.ButtonAction += (object sender, TouchEventArgs e) =>
            {
                libdef.g_pSaveData.save_sys_data.heroNum = 0;
                libdef.g_pSaveData.save_sys_data.training = 0;
                libdef.g_pSaveData.save_sys_data.isOpen = false;
                EditableText_1.Text = libdef.g_pSaveData.save_sys_data.heroNum.ToString();
                EditableText_2.Text = libdef.g_pSaveData.save_sys_data.training.ToString();
                CheckBox_1.Checked = libdef.g_pSaveData.save_sys_data.isOpen;
            };
            // Button_3 and Button_4 both request the GAME menu. They differ only in the isNormal
            // flag they leave behind for code that reads it: true here, false for Button_4.
            Button_3.ButtonAction += (object sender, TouchEventArgs e) =>
            {
                GameMenu.g_Menu.NextMenu = GameMenu.MenuType.GAME;
                TestScene.isNormal = true;
            };
            Button_4.ButtonAction += (object sender, TouchEventArgs e) =>
            {
                GameMenu.g_Menu.NextMenu = GameMenu.MenuType.GAME;
                TestScene.isNormal = false;
            };
        }

        /// <summary>
        /// Disposing RootWidget tears down Panel_1 and every widget under it. A full garbage
        /// collection is then forced.
        /// </summary>
        public void Dispose()
        {
            RootWidget.Dispose();
            GC.Collect();
        }

        /// <summary>
        /// Always builds the landscape layout.
        /// </summary>
        private void InitializeWidget()
        {
            InitializeWidget(LayoutOrientation.Landscape);
        }

        /// <param name="orientation">Interface orientation</param>
        private void InitializeWidget(LayoutOrientation orientation)
        {
            // Create each of the widgets
            EditableText_2 = new Sce.PlayStation.HighLevel.UI.EditableText();
            EditableText_2.Name = "EditableText_2";
            // Widgets are created in the same order they are later added to Panel_1.
            Label_3 = new Sce.PlayStation.HighLevel.UI.Label();
            Label_3.Name = "Label_3";
            CheckBox_1 = new Sce.PlayStation.HighLevel.UI.CheckBox();
            CheckBox_1.Name = "CheckBox_1";
            Label_2 = new Sce.PlayStation.HighLevel.UI.Label();
            Label_2.Name = "Label_2";
            EditableText_1 = new Sce.PlayStation.HighLevel.UI.EditableText();
            EditableText_1.Name = "EditableText_1";
            Label_1 = new Sce.PlayStation.HighLevel.UI.Label();
            Label_1.Name = "Label_1";
            Button_1 = new Sce.PlayStation.HighLevel.UI.Button();
            Button_1.Name = "Button_1";
            Button_2 = new Sce.PlayStation.HighLevel.UI.Button();
            Button_2.Name = "Button_2";
            Button_4 = new Sce.PlayStation.HighLevel.UI.Button();
            Button_4.Name = "Button_4";
            Button_3 = new Sce.PlayStation.HighLevel.UI.Button();
            Button_3.Name = "Button_3";
            PopupList_1 = new Sce.PlayStation.HighLevel.UI.PopupList();
            PopupList_1.Name = "PopupList_1";
            Button_5 = new Sce.PlayStation.HighLevel.UI.Button();
            Button_5.Name = "Button_5";
            Label_4 = new Sce.PlayStation.HighLevel.UI.Label();
            Label_4.Name = "Label_4";
            CheckBox_2 = new Sce.PlayStation.HighLevel.UI.CheckBox();
            CheckBox_2.Name = "CheckBox_2";
            Panel_1 = new Sce.PlayStation.HighLevel.UI.Panel();
            Panel_1.Name = "Panel_1";

            // Set properties
            EditableText_2.TextColor = new UIColor(0.000000f, 0.000000f, 0.000000f, 1.000000f);
            EditableText_2.Font = new UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System, 25, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
            EditableText_2.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;
            Label_3.TextColor = new UIColor(0.000000f, 0.000000f, 0.000000f, 1.000000f);
            Label_3.Font = new UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System, 25, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
            Label_3.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;
            Label_2.TextColor = new UIColor(0.000000f, 0.000000f, 0.000000f, 1.000000f);
            Label_2.Font = new UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System, 25, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
            Label_2.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;
            EditableText_1.TextColor = new UIColor(0.000000f, 0.000000f, 0.000000f, 1.000000f);
            EditableText_1.Font = new UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System, 25, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
            EditableText_1.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;
            Label_1.TextColor = new UIColor(0.000000f, 0.000000f, 0.000000f, 1.000000f);
            Label_1.Font = new UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System, 25, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
            Label_1.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;
            Button_1.TextColor = new UIColor(1.000000f, 1.000000f, 1.000000f, 1.000000f);
            Button_1.TextFont = new UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System, 25, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
            Button_2.TextColor = new UIColor(1.000000f, 1.000000f, 1.000000f, 1.000000f);
            Button_2.TextFont = new UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System, 25, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
            Button_4.TextColor = new UIColor(1.000000f, 1.000000f, 1.000000f, 1.000000f);
            Button_4.TextFont = new UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System, 25, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
            Button_3.TextColor = new UIColor(1.000000f, 1.000000f, 1.000000f, 1.000000f);
            Button_3.TextFont = new UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System, 25, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
            PopupList_1.TextColor = new UIColor(0.000000f, 0.000000f, 0.000000f, 1.000000f);
            PopupList_1.Font = new UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System, 25, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
            PopupList_1.ListItemTextColor = new UIColor(0.000000f, 0.000000f, 0.000000f, 1.000000f);
            PopupList_1.ListItemFont = new UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System, 25, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
            PopupList_1.ListTitleTextColor = new UIColor(0.000000f, 0.000000f, 0.000000f, 1.000000f);
            PopupList_1.ListTitleFont = new UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System, 25, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
            Button_5.TextColor = new UIColor(1.000000f, 1.000000f, 1.000000f, 1.000000f);
            Button_5.TextFont = new UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System, 25, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
            Label_4.TextColor = new UIColor(0.000000f, 0.000000f, 0.000000f, 1.000000f);
            Label_4.Font = new UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System, 25, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
            Label_4.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;
            // Panel_1 is the gray background behind every other widget. With Clip set, children
            // are drawn only inside its bounds.
            Panel_1.BackgroundColor = new UIColor(0.53333336f, 0.53333336f, 0.53333336f, 1.000000f);
            Panel_1.Clip = true;

            // Add widgets to parent widgets
            Panel_1.AddChildLast(EditableText_2);
            Panel_1.AddChildLast(Label_3);
            Panel_1.AddChildLast(CheckBox_1);
            Panel_1.AddChildLast(Label_2);
            Panel_1.AddChildLast(EditableText_1);
            Panel_1.AddChildLast(Label_1);
            Panel_1.AddChildLast(Button_1);
            Panel_1.AddChildLast(Button_2);
            Panel_1.AddChildLast(Button_4);
            Panel_1.AddChildLast(Button_3);
            Panel_1.AddChildLast(PopupList_1);
            Panel_1.AddChildLast(Button_5);
            Panel_1.AddChildLast(Label_4);
            Panel_1.AddChildLast(CheckBox_2);
            RootWidget.AddChildLast(Panel_1);

            // Layout runs before UpdateLanguage, so widget sizes are set when the placeholder
            // texts are assigned.
            SetWidgetLayout(orientation);
            UpdateLanguage();
        }

        /// <summary>
        /// Records the orientation last passed to SetWidgetLayout. onShowing and onShown switch on
        /// this value.
        /// </summary>
        private LayoutOrientation _currentLayoutOrientation;
        /// <summary>
        /// Sets the design size, position, size, anchors and visibility of every widget for one
        /// orientation. Any value other than Portrait falls into the default branch and gets the
        /// landscape layout.
        /// </summary>
        public void SetWidgetLayout(LayoutOrientation orientation)
        {
            switch (orientation)
            {
                // Portrait design size is 720x1280. Several widgets here share the same position
                // and size.
                case LayoutOrientation.Portrait:
                    DesignWidth = 720f;
                    DesignHeight = 1280f;
                    EditableText_2.SetPosition(649f, 262f);
                    EditableText_2.SetSize(360f, 56f);
                    EditableText_2.Anchors = Anchors.None;
                    EditableText_2.Visible = true;
                    Label_3.SetPosition(119f, 190f);
                    Label_3.SetSize(214f, 36f);
                    Label_3.Anchors = Anchors.None;
                    Label_3.Visible = true;
                    CheckBox_1.SetPosition(536f, 332f);
                    CheckBox_1.SetSize(56f, 56f);
                    CheckBox_1.Anchors = Anchors.Height | Anchors.Width;
                    CheckBox_1.Visible = true;
                    Label_2.SetPosition(119f, 190f);
                    Label_2.SetSize(214f, 36f);
                    Label_2.Anchors = Anchors.None;
                    Label_2.Visible = true;
                    EditableText_1.SetPosition(649f, 262f);
                    EditableText_1.SetSize(360f, 56f);
                    EditableText_1.Anchors = Anchors.None;
                    EditableText_1.Visible = true;
                    Label_1.SetPosition(119f, 190f);
                    Label_1.SetSize(214f, 36f);
                    Label_1.Anchors = Anchors.None;
                    Label_1.Visible = true;
                    Button_1.SetPosition(538f, 622f);
                    Button_1.SetSize(214f, 56f);
                    Button_1.Anchors = Anchors.None;
                    Button_1.Visible = true;
                    Button_2.SetPosition(538f, 622f);
                    Button_2.SetSize(214f, 56f);
                    Button_2.Anchors = Anchors.None;
                    Button_2.Visible = true;
                    Button_4.SetPosition(538f, 622f);
                    Button_4.SetSize(214f, 56f);
                    Button_4.Anchors = Anchors.None;
                    Button_4.Visible = true;
                    Button_3.SetPosition(538f, 622f);
                    Button_3.SetSize(214f, 56f);
                    Button_3.Anchors = Anchors.None;
                    Button_3.Visible = true;
                    PopupList_1.SetPosition(641f, 48f);
                    PopupList_1.SetSize(360f, 56f);
                    PopupList_1.Anchors = Anchors.Height;
                    PopupList_1.Visible = true;
                    Button_5.SetPosition(876f, 653f);
                    Button_5.SetSize(214f, 56f);
                    Button_5.Anchors = Anchors.None;
                    Button_5.Visible = true;
                    Label_4.SetPosition(796f, 252f);
                    Label_4.SetSize(214f, 36f);
                    Label_4.Anchors = Anchors.None;
                    Label_4.Visible = true;
                    CheckBox_2.SetPosition(1213f, 395f);
                    CheckBox_2.SetSize(56f, 56f);
                    CheckBox_2.Anchors = Anchors.Height | Anchors.Width;
                    CheckBox_2.Visible = true;
                    Panel_1.SetPosition(338f, 31f);
                    Panel_1.SetSize(100f, 100f);
                    Panel_1.Anchors = Anchors.None;
                    Panel_1.Visible = true;
                    break;
                // In landscape, Panel_1 covers 1280x489 from the origin. The bottom row of buttons
                // sits at y=407 with height 82, so 407+82 ends exactly at the panel's 489 edge and
                // is not clipped.
                default: /* LayoutOrientation.Landscape */
                    DesignWidth = 1280f;
                    DesignHeight = 720f;
                    EditableText_2.SetPosition(519f, 124f);
                    EditableText_2.SetSize(148f, 56f);
                    EditableText_2.Anchors = Anchors.None;
                    EditableText_2.Visible = true;
                    Label_3.SetPosition(30f, 134f);
                    Label_3.SetSize(489f, 36f);
                    // Labels anchor only their height, so their height stays fixed while the width
                    // can follow the parent.
                    Label_3.Anchors = Anchors.Height;
                    Label_3.Visible = true;
                    CheckBox_1.SetPosition(519f, 205f);
                    CheckBox_1.SetSize(56f, 56f);
                    CheckBox_1.Anchors = Anchors.Height | Anchors.Width;
                    CheckBox_1.Visible = true;
                    Label_2.SetPosition(30f, 215f);
                    Label_2.SetSize(454f, 36f);
                    Label_2.Anchors = Anchors.Height;
                    Label_2.Visible = true;
                    EditableText_1.SetPosition(519f, 48f);
                    EditableText_1.SetSize(148f, 56f);
                    EditableText_1.Anchors = Anchors.None;
                    EditableText_1.Visible = true;
                    Label_1.SetPosition(30f, 58f);
                    Label_1.SetSize(454f, 36f);
                    Label_1.Anchors = Anchors.Height;
                    Label_1.Visible = true;
                    Button_1.SetPosition(0f, 407f);
                    Button_1.SetSize(184f, 82f);
                    Button_1.Anchors = Anchors.None;
                    Button_1.Visible = true;
                    Button_2.SetPosition(249f, 407f);
                    Button_2.SetSize(326f, 82f);
                    Button_2.Anchors = Anchors.None;
                    Button_2.Visible = true;
                    Button_4.SetPosition(1044f, 407f);
                    Button_4.SetSize(236f, 82f);
                    Button_4.Anchors = Anchors.None;
                    Button_4.Visible = true;
                    Button_3.SetPosition(779f, 407f);
                    Button_3.SetSize(236f, 82f);
                    Button_3.Anchors = Anchors.None;
                    Button_3.Visible = true;
                    PopupList_1.SetPosition(790f, 48f);
                    PopupList_1.SetSize(440f, 56f);
                    PopupList_1.Anchors = Anchors.Height;
                    PopupList_1.Visible = true;
                    Button_5.SetPosition(994f, 215f);
                    Button_5.SetSize(236f, 82f);
                    Button_5.Anchors = Anchors.None;
                    Button_5.Visible = true;
                    Label_4.SetPosition(790f, 144f);
                    Label_4.SetSize(454f, 36f);
                    Label_4.Anchors = Anchors.Height;
                    Label_4.Visible = true;
                    CheckBox_2.SetPosition(1174f, 134f);
                    CheckBox_2.SetSize(56f, 56f);
                    CheckBox_2.Anchors = Anchors.Height | Anchors.Width;
                    CheckBox_2.Visible = true;
                    Panel_1.SetPosition(0f, 0f);
                    Panel_1.SetSize(1280f, 489f);
                    Panel_1.Anchors = Anchors.None;
                    Panel_1.Visible = true;
                    break;
            }
            // The orientation is stored after the widgets are placed, so the value always
            // describes the layout that was applied last.
            _currentLayoutOrientation = orientation;
        }

        /// <summary>
        /// Assigns fixed placeholder texts to every widget. The number ranges in the labels match
        /// the clamps in the constructor's TextChanged handlers: 0..6 for training and 0..200 for
        /// heroNum. When called from InitializeWidget, the constructor then replaces both "Edit"
        /// texts and the popup items.
        /// </summary>
        public void UpdateLanguage()
        {
            EditableText_2.Text = "Edit";
            Label_3.Text = "トレーニングをこなした数（0~6）：";
            Label_2.Text = "エクストラ・オープン・フラグ：";
            EditableText_1.Text = "Edit";
            Label_1.Text = "倒した勇者の数（0~200）：";
            Button_1.Text = "戻る";
            Button_2.Text = "セーブデータ初期化";
            Button_4.Text = "裏モードED";
            Button_3.Text = "ノーマルED";
            PopupList_1.ListItems.Clear();
            // Leaves exactly one empty item so that setting SelectedIndex to 0 on the next line
            // has an entry to point at.
            PopupList_1.ListItems.AddRange(new string[]
            {
                ""
            });
            PopupList_1.SelectedIndex = 0;
            Button_5.Text = "確認";
            Label_4.Text = "メニューのサイズ：";
        }

        private Sce.PlayStation.HighLevel.UI.EditableText EditableText_2;

        private Sce.PlayStation.HighLevel.UI.Label Label_3;

        private Sce.PlayStation.HighLevel.UI.CheckBox CheckBox_1;

        private Sce.PlayStation.HighLevel.UI.Label Label_2;

        private Sce.PlayStation.HighLevel.UI.EditableText EditableText_1;

        private Sce.PlayStation.HighLevel.UI.Label Label_1;

        private Sce.PlayStation.HighLevel.UI.Button Button_1;

        private Sce.PlayStation.HighLevel.UI.Button Button_2;

        private Sce.PlayStation.HighLevel.UI.Button Button_4;

        private Sce.PlayStation.HighLevel.UI.Button Button_3;

        private Sce.PlayStation.HighLevel.UI.PopupList PopupList_1;

        private Sce.PlayStation.HighLevel.UI.Button Button_5;

        private Sce.PlayStation.HighLevel.UI.Label Label_4;

        private Sce.PlayStation.HighLevel.UI.CheckBox CheckBox_2;

        private Sce.PlayStation.HighLevel.UI.Panel Panel_1;

        /// <summary>
        /// Created in the constructor and attached to the parent task passed in. The scene keeps
        /// this reference to check IsMessage and to start messages.
        /// </summary>
        TestTask testTask;
        /// <summary>
        /// Reads the orientation stored by SetWidgetLayout. Both branches currently take no action.
        /// </summary>
        private void onShowing(object sender, EventArgs e)
        {
            switch(_currentLayoutOrientation)
            {
                case LayoutOrientation.Portrait:
                    break;
                default: /* LayoutOrientation.Landscape */
                    break;
            }
        }

        /// <summary>
        /// Same orientation switch as onShowing, run when the scene has been shown. Neither branch
        /// takes any action.
        /// </summary>
        private void onShown(object sender, EventArgs e)
        {
            switch(_currentLayoutOrientation)
            {
                case LayoutOrientation.Portrait:
                    break;
                default: /* LayoutOrientation.Landscape */
                    break;
            }
        }

        int init;

        /// <summary>
        /// Plain read and write access to init. The class itself neither sets nor reads the value.
        /// </summary>
        public int Init
        {
            get { return init; }
            set { init = value; }
        }

        /// <summary>
        /// Static, so the value is shared across all TestScene instances and outlives each one.
        /// </summary>
        static public bool isTest = false;
        /// <summary>
        /// Static, so the choice made by Button_3 or Button_4 stays readable after this scene is
        /// gone.
        /// </summary>
        static public bool isNormal = false;
        /// <summary>
        /// Empty per-frame update. All of this scene's behavior runs from widget events.
        /// </summary>
        protected override void OnUpdate(float elapsedTime)
        {

        }

        /// <summary>
        /// Static and independent of any scene instance. It overwrites fixed PuzzleMain and
        /// PuzzleBase static settings, so calling it replaces any values set elsewhere with these
        /// constants.
        /// </summary>
        static public void DefaultValue()
        {
            PuzzleMain.hitPoint = 50;
            PuzzleMain.timeLimit = 60;
            PuzzleMain.hungryDead = false;
            PuzzleBase.ojamaRate = 10;
            PuzzleBase.deleteUnion = false;
            PuzzleBase.dropSpeed = 3;
            PuzzleBase.deleteWait = 3;
            PuzzleBase.touchMonster = 0;
            PuzzleBase.otherRate = 0;
            // -1 is assigned as-is.
            PuzzleBase.blockTypeMax = -1;
            PuzzleBase.delTouchMonster = true;
            PuzzleBase.touchOnlyBlock = false;
            PuzzleBase.blockDropWait = true;
            PuzzleBase.nutrientRate = 5;
            PuzzleBase.slideBlock = true;
            PuzzleBase.ojamaDelete = true;
            PuzzleBase.heroTurn = 10;
            PuzzleBase.autoSlideBlock = false;
            PuzzleBase.touchDrop = true;
            PuzzleMain.isMirror = false;
            PuzzleBase.slideOjamaBlock = true;
        }
    }
}

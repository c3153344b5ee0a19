/*
 * About dialog bound to the shared AppData instance. It fills its description text from AppLogic's
 * version string and machine key.
 */
using System;
using System.Windows;
using QuizBowlMatch.Model;
using QuizBowlMatch.ViewModel;

namespace QuizBowlMatch.Views {
    public partial class HelpWindow : Window {
        private AppLogic gAppLogic;

        public void UpdateTitle() {

            Title = "About Slam-In Match Manager";
        }

        public HelpWindow() {
            InitializeComponent();
            DataContext = AppData.gInstance;
            gAppLogic = AppLogic.gInstance;
            UpdateTitle();
            // The text is built once at construction and is not refreshed while the window stays
            // open.
            description.Text = "Version: " + gAppLogic.GetVersionString() + "\nDevice: " + gAppLogic.GetMachineKey() + "\n2020 All Rights Reserved.";
        }
    }

}

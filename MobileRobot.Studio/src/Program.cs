using System;
using System.Windows.Forms;

namespace MobileRobot.Studio
{
   // Summary: The start of Mobile robot studio. MainForm loads a project given as the one argument.
   static class Program
   {
      [STAThread]
      static void Main()
      {
         Application.EnableVisualStyles();
         Application.SetCompatibleTextRenderingDefault(false);
         Application.Run(new MainForm());
      }
   }
}

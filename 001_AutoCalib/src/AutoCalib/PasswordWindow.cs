using System;
using System.Windows.Forms;

namespace AutoCalib
{
    public class PasswordWindow : Form
    {
        public PasswordWindow(string pin)
        {
            throw new NotImplementedException("issue 6: PasswordWindow");
        }

        public int getstate()
        {
            throw new NotImplementedException("issue 6: PasswordWindow");
        }
    }
}

/*
 * Appends timestamped lines to a text box on a log window, which is created and shown on first
 * use, and skips all output while UseLog is false. WriteBegin and WriteEnd share one indent depth,
 * one space per open section, so they should be called in matching pairs.
 */
namespace MSProjectCore
{
    internal class LogManager
    {
        public static bool UseLog { get; set; } = false;
        private static int tab = 0;
        private static LogForm form;

        private static LogForm Form {
            get {
                if (form == null)
                {
                    form = new LogForm();
                    form.Show();
                }
                return form;
            }
        }

        public static void Write(string message, string title)
        {
            if (!UseLog) {
                return;
            }
            write(message, title);
        }

        public static void WriteBegin(string message, string title)
        {
            if (!UseLog) {
                return;
            }
            write(">>> " + message, title);
            tab++;
        }

        public static void WriteEnd(string message, string title)
        {
            if (!UseLog) {
                return;
            }
            // Lowering the depth first puts the closing line at its opening line's indent: begin
            // at depth 0 writes at 0 and raises it to 1, then end drops it to 0 and writes at 0.
            tab--;
            write("<<< " + message, title);
        }

        private static void write(string message, string title)
        {
            string text = string.Empty;
            for (int i = 0; i < tab; i++)
            {
                text += " ";
            }
            Form.textBox1.Text += string.Format("{0}{0}{1} [{2}] {3} {4}", System.Environment.NewLine, text, System.DateTime.Now, message, title);
        }
    }
}

/*
 * Loads the settings file named by the first argument into a Config, prints the JSON of its copy,
 * then shows a form whose CaptionProgressBar takes its maximum and value from the third and second
 * arguments.
 */
using System;
using System.IO;
using System.Windows.Forms;
using checkWebURL.Libs;

namespace checkWebURL.Example
{
    static class Program
    {
        /// <summary>
        /// 使い方: Example.exe 設定ファイル 値 最大値
        /// </summary>
        /// <param name="args"></param>
        [STAThread]
        static void Main(string[] args)
        {
            // 設定を読み込み、コピーを出力する
            var config = new Config();
            config.setJsonString(File.ReadAllText(args[0]));
            var copy = new Config(config);
            Console.WriteLine(copy.getJsonString());

            // キャプション付きプログレスバーを表示する
            var bar = new CaptionProgressBar();
            bar.Dock = DockStyle.Top;
            // Maximum is set first because ProgressBar rejects a Value above the current Maximum.
            bar.Maximum = int.Parse(args[2]);
            bar.Value = int.Parse(args[1]);
            var form = new Form();
            form.Controls.Add(bar);
            Application.Run(form);
        }
    }
}

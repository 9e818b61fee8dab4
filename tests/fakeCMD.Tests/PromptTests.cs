/*
 * Runs the built console program as a child process, types lines into it and checks what it
 * prints. Prompt starts it, either directly or inside a pseudo-terminal, and cuts its output at
 * each printed prompt, so an answer is the text between two prompts. The timed tests measure
 * wall-clock time around Run, because those answers are printed with delays.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace fakeCMD.Tests
{
    static class Prompt
    {
        /// <summary>
        /// The prompt text is the only separator Run and Answers use, both to count how far the
        /// program has got and to split its output into answers.
        /// </summary>
        public const string Line = @"C:\Windows\System32>";

        /// <summary>
        /// Starts the built program as a user does, types the input on its standard input and returns
        /// all that it printed up to the prompt that follows the last line typed; the program, which
        /// never ends by itself, is then killed. With terminal set, it runs in a pseudo-terminal
        /// (util-linux script), where the title and the clearing of the screen are written out too.
        /// </summary>
        public static string Run(string input, bool terminal = false)
        {
            using var process = Start(terminal);
            process.StandardInput.Write(input);
            process.StandardInput.Flush();
            // One prompt follows the banner and one more follows each typed line: "dir\n" gives 2,
            // and an empty input gives 1.
            int prompts = input.Count(l => l == '\n') + 1;
            var output = new StringBuilder();
            int c;
            // n prompts split the text into n+1 pieces, so reading goes on one character at a time
            // until all expected prompts are there, or until output ends. For "dir\n" it stops
            // once a third piece appears, right after the second prompt.
            while (output.ToString().Split(Line).Length <= prompts && (c = process.StandardOutput.Read()) >= 0)
            {
                output.Append((char)c);
            }
            // Killing the whole tree matters in terminal mode, where the program is a child of
            // script and not the started process.
            process.Kill(true);
            return output.ToString();
        }

        /// <summary>Starts the built program with its standard input and output redirected.</summary>
        public static Process Start(bool terminal = false)
        {
            string dll = Path.Combine(AppContext.BaseDirectory, "fakeCMD.dll");
            // script runs the command under a pseudo-terminal, flushes as it goes and writes its
            // typescript to /dev/null.
            var start = terminal
                ? new ProcessStartInfo("script", new[] { "-qfec", $"dotnet \"{dll}\"", "/dev/null" })
                : new ProcessStartInfo("dotnet", new[] { dll });
            start.RedirectStandardInput = start.RedirectStandardOutput = true;
            start.Environment["TERM"] = "xterm";
            return Process.Start(start)!;
        }

        /// <summary>What was printed after each prompt: one answer a line typed, then the empty rest.</summary>
        public static string[] Answers(string input) => Run(input).Split(Line)[1..];
    }

    public class StartTests
    {
        [Fact]
        public void Start_SetsTitle_PrintsBanner_ThenPrompt()
        {
            // Lines end in \r\n because the pseudo-terminal turns each newline into carriage
            // return and newline; the piped tests see plain \n.
            Assert.Contains("\u001b]0;C:\\Windows\\System32\\cmd.exe\a"
                + "Microsoft Windows [Version 6.1.7601]\r\n"
                + "Copyright (c> 2009 Microsoft Corporation. All Rights Reserved.\r\n\r\n" + Prompt.Line,
                Prompt.Run("", terminal: true));
        }

        [Fact]
        public void EndOfInput_EndsTheProgram()
        {
            using var process = Prompt.Start();
            process.StandardInput.Write("dir\n");
            // Closing standard input ends the input; ReadToEnd returns only after the program
            // closes its output.
            process.StandardInput.Close();
            Assert.EndsWith("512 Bytes  \n\n" + Prompt.Line, process.StandardOutput.ReadToEnd());
            process.WaitForExit();
            Assert.Equal(0, process.ExitCode);
        }
    }

    public class CommandTests
    {
        [Fact]
        public void Cd_IsRefused()
        {
            Assert.Equal("Error 62 - CD is not a valid operand in this version of CMD.exe. Please try again, or contact technical support.\n\n",
                Prompt.Answers("cd \\\n")[0]);
        }

        [Fact]
        public void Dir_ListsEightSafeDirectories()
        {
            // lines[9] and lines[10] are fixed positions, so a line added above them moves the
            // summary rows.
            string[] lines = Prompt.Answers("dir\n")[0].Split('\n');
            Assert.Equal("  Directory of C:\\Windows\\System32", lines[0]);
            Assert.Equal(8, lines.Count(l => l.Contains("<DIR>") && l.EndsWith("SAFE - No Virus Found")));
            Assert.Equal("                0 File(s), None of which are infected           0 Bytes  ", lines[9]);
            Assert.Equal("                8 Directories, All of which are safe          512 Bytes  ", lines[10]);
        }

        [Fact]
        public void Assoc_IsNotAvailable()
        {
            Assert.Equal("The 'assoc' command is not available in this edition of windows\nPlease contact tech support to fix this problem\n\n",
                Prompt.Answers("assoc\n")[0]);
        }

        [Fact]
        public void UnknownCommand_EchoesTheWholeLine_EvenWhenEmpty()
        {
            const string rest = "' is not recognised as an internal or external command,\noperable program or batch file.\n\n";
            // Two typed lines give three answers: the first line quoted whole, the empty line as
            // nothing between quotes, and the empty rest.
            Assert.Equal(new[] { "'format c: /q" + rest, "'" + rest, "" }, Prompt.Answers("format c: /q\n\n"));
        }

        [Fact]
        public void Matching_IsCaseSensitive_FirstBranchWins_ArgumentsIgnored()
        {
            // These are answered like the three plain commands: "dir cd" as cd, "mkdir x" as dir,
            // "assoc .txt=txtfile" as assoc, while "CD" is unknown.
            string[] answers = Prompt.Answers("dir cd\nmkdir x\nassoc .txt=txtfile\nCD\n");
            Assert.Equal(Prompt.Answers("cd\ndir\nassoc\n")[..3], answers[..3]);
            Assert.StartsWith("'CD' is not recognised", answers[3]);
        }
    }

    // The slow commands each sit in a class of their own, so that xunit runs them side by side.
    public class PowercfgTests
    {
        [Fact]
        public void Powercfg_AnimatesTwelveFrames_ThenReports()
        {
            var clock = Stopwatch.StartNew();
            // Splitting on the screen-clearing sequence gives 14 pieces: text before the first
            // clear, 12 frames with 1, 2, 3, 1, ... dots (i % 3 + 1), and the report ending in the
            // prompt.
            string[] frames = Prompt.Run("powercfg\n", terminal: true).Split("\u001b[H\u001b[2J\u001b[3J");
            Assert.True(clock.Elapsed >= TimeSpan.FromSeconds(22));
            Assert.Equal(14, frames.Length);
            Assert.Equal(Enumerable.Range(0, 12).Select(i => "Enabling Tracing for 10 seconds" + new string('.', i % 3 + 1) + "\r\n"), frames[1..13]);
            Assert.StartsWith("Enabling Tracing for 10 seconds\r\n\r\nObserving System Behaviour\r\nAnalasys In Progress...\r\ncomplete!\r\n", frames[13]);
            Assert.Contains("No problems were found\r\n\r\n0 Errors\r\n0 Warnings\r\n0 Informational\r\n\r\n" + Prompt.Line, frames[13]);
        }
    }

    public class TreeTests
    {
        [Fact]
        public void Tree_DrawsARowASecond()
        {
            var clock = Stopwatch.StartNew();
            string tree = Prompt.Answers("tree\n")[0];
            Assert.True(clock.Elapsed >= TimeSpan.FromSeconds(8));
            Assert.StartsWith("\nDownloading an ASCII art tree as requested\nPlease Wait\n\n        #   \n       ###\n", tree);
            Assert.EndsWith("    ###\\|/###\n       }|{  \n       }|{\n\n\n", tree);
        }
    }

    public class NetstatTests
    {
        [Fact]
        public void Netstat_ListsEightConnectionsARowASecond()
        {
            var clock = Stopwatch.StartNew();
            string table = Prompt.Answers("netstat\n")[0];
            // Rows are counted by their start and end, wherever they sit in the table.
            Assert.True(clock.Elapsed >= TimeSpan.FromSeconds(7));
            Assert.StartsWith("\n     ACTIVE CONNECTIONS\n\nProtocol     Local Address            Foreign Address         State\n", table);
            Assert.Equal(8, table.Split('\n').Count(l => l.StartsWith("TCP ") && l.EndsWith("NOT ESTABLISHED")));
        }
    }
}

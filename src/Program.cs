/*
 * Imitates a Windows command prompt without running anything: it sets the window title, prints a
 * version banner, then loops forever, reading one line at a time and printing canned text chosen
 * by which keyword the line contains. The only state kept between passes is the last line read, so
 * each command is handled on its own. Some branches pause the thread with fixed sleeps, so the
 * prompt does not come back until their output is finished.
 */
using System;
using System.Linq;

namespace fakeCMD
{
    class Program
    {
        static void Main(string[] args)
        {
            string command = "";
            bool Looper = true;

            // The title is set to an executable path so the window caption matches the prompt text
            // printed on each pass.
            Console.Title = @"C:\Windows\System32\cmd.exe";
            Console.WriteLine("Microsoft Windows [Version 6.1.7601]");
            Console.WriteLine("Copyright (c> 2009 Microsoft Corporation. All Rights Reserved.");
            Console.WriteLine();

            // Nothing inside the loop sets Looper to false, so the prompt repeats until the
            // process is closed from outside or its input ends.
            while(Looper)
            {
            // Write rather than WriteLine keeps the cursor on the prompt line, so typed input
            // appears right after it.
            Console.Write(@"C:\Windows\System32>");
            command = Console.ReadLine();
            // ReadLine returns null when input ends, for example with redirected input. Without
            // this break, the Contains calls below would throw a NullReferenceException.
            if (command == null) break;

                // Branches are tested in order and the first match wins. Matching is a
                // case-sensitive substring search anywhere in the line. For example, "dir cd"
                // takes this branch rather than the dir one, and "DIR" matches nothing and falls
                // through to the final else.
                if (command.Contains("cd"))
                {
                    Console.WriteLine("Error 62 - CD is not a valid operand in this version of CMD.exe. Please try again, or contact technical support.");
                    Console.WriteLine();
                }
                else if (command.Contains("powercfg"))
                {
                    // Each of the 4 passes shows the line with one, two, then three dots, pausing
                    // 1000 ms on each and clearing after each. That makes the dots appear to cycle
                    // for 4 × 3 × 1 s = 12 s.
                    Console.Clear();
                    for (int i = 0; i < 4; i++)
                    {
                        Console.WriteLine("Enabling Tracing for 10 seconds.");
                        System.Threading.Thread.Sleep(1000);
                        Console.Clear();
                        Console.WriteLine("Enabling Tracing for 10 seconds..");
                        System.Threading.Thread.Sleep(1000);
                        Console.Clear();
                        Console.WriteLine("Enabling Tracing for 10 seconds...");
                        System.Threading.Thread.Sleep(1000);
                        Console.Clear();
                    }
                
                    // The last Clear in the loop leaves the screen empty, so this dotless line is
                    // the first thing left standing above the results.
                    Console.WriteLine("Enabling Tracing for 10 seconds");
                    Console.WriteLine();
                    Console.WriteLine("Observing System Behaviour");
                    // Two 5000 ms pauses follow. Added to the 12 s animation, the branch holds the
                    // prompt for about 22 s before the fixed summary prints.
                    System.Threading.Thread.Sleep(5000);
                    Console.WriteLine("Analasys In Progress...");
                    System.Threading.Thread.Sleep(5000);
                    Console.WriteLine("complete!");
                    Console.WriteLine();
                    Console.WriteLine("Your computer is optimised for energy use");
                    Console.WriteLine("No problems were found");
                    Console.WriteLine();
                    Console.WriteLine("0 Errors");
                    Console.WriteLine("0 Warnings");
                    Console.WriteLine("0 Informational");
                    Console.WriteLine();
                }
                else if (command.Contains("dir"))
                {
                    // The listing is a fixed set of strings. No directory is read, so any line
                    // containing "dir", such as "dir D:\", prints exactly this output.
                    Console.WriteLine("  Directory of C:\\Windows\\System32");
                    Console.WriteLine("10/02/1998  12:44     <DIR>   SYSTEM                SAFE - No Virus Found");
                    Console.WriteLine("10/02/1999  02:16     <DIR>   PERSONAL DETAILS      SAFE - No Virus Found");
                    Console.WriteLine("11/08/1998  12:32     <DIR>   SAVED GAMES           SAFE - No Virus Found");
                    Console.WriteLine("23/10/1998  13:04     <DIR>   MY DOCUMENTS          SAFE - No Virus Found");
                    Console.WriteLine("02/02/2000  22:24     <DIR>   MY PICTURES           SAFE - No Virus Found");
                    Console.WriteLine("09/11/2008  00:00     <DIR>   MY VIDEOS             SAFE - No Virus Found");
                    Console.WriteLine("16/12/2002  11:54     <DIR>   MY MUSIC              SAFE - No Virus Found");
                    Console.WriteLine("10/04/1994  06:47     <DIR>   PENSION INFORMATION   SAFE - No Virus Found");
                    Console.WriteLine("                0 File(s), None of which are infected           0 Bytes  ");
                    Console.WriteLine("                8 Directories, All of which are safe          512 Bytes  ");
                    Console.WriteLine();
                }
                else if(command.Contains("tree"))
                {
                    Console.WriteLine();
                    Console.WriteLine("Downloading an ASCII art tree as requested");
                    Console.WriteLine("Please Wait");
                    Console.WriteLine();
                    // The picture is printed one row at a time with 1000 ms between rows. Eight
                    // such pauses and a final 200 ms one hold the prompt for about 8.2 s.
                    System.Threading.Thread.Sleep(1000);
                    Console.WriteLine("        #   ");
                    System.Threading.Thread.Sleep(1000);
                    Console.WriteLine("       ###");
                    System.Threading.Thread.Sleep(1000);
                    Console.WriteLine("      #o###");
                    System.Threading.Thread.Sleep(1000);
                    Console.WriteLine("    #####o###");
                    System.Threading.Thread.Sleep(1000);
                    Console.WriteLine("   #o#\\#|#/###");
                    System.Threading.Thread.Sleep(1000);
                    Console.WriteLine("    ###\\|/###");
                    System.Threading.Thread.Sleep(1000);
                    Console.WriteLine("       }|{  "); 
                    System.Threading.Thread.Sleep(1000);
                    Console.WriteLine("       }|{");
                    Console.WriteLine();
                    System.Threading.Thread.Sleep(200);
                    Console.WriteLine();
                }
                else if(command.Contains("netstat"))
                {
                    Console.WriteLine();
                    Console.WriteLine("     ACTIVE CONNECTIONS");
                    Console.WriteLine();
                    Console.WriteLine("Protocol     Local Address            Foreign Address         State");
                    // The rows are fixed text, and no network state is queried. A 1000 ms pause
                    // follows each of the first seven rows, so the table takes about 7 s to
                    // finish.
                    Console.WriteLine("TCP          192.168.0.1              c2:https                NOT ESTABLISHED");
                    System.Threading.Thread.Sleep(1000);
                    Console.WriteLine("TCP          192.168.10.21            FE1992ZEUS9987FHH       NOT ESTABLISHED");
                    System.Threading.Thread.Sleep(1000);
                    Console.WriteLine("TCP          10.1.100.192             ZXSCAMMERSCAMNO00       NOT ESTABLISHED");
                    System.Threading.Thread.Sleep(1000);
                    Console.WriteLine("TCP          203.0.113.2              HTTPS_SAFE0293          NOT ESTABLISHED");
                    System.Threading.Thread.Sleep(1000);
                    Console.WriteLine("TCP          10.44.12.31              SERVER-DC0984           NOT ESTABLISHED");
                    System.Threading.Thread.Sleep(1000);
                    Console.WriteLine("TCP          NOT A HACKER             ZX19:HTTPS00982         NOT ESTABLISHED");
                    System.Threading.Thread.Sleep(1000);
                    Console.WriteLine("TCP          127.0.0.1                LOCAL CONNECTION        NOT ESTABLISHED");
                    System.Threading.Thread.Sleep(1000);
                    Console.WriteLine("TCP          192.168.360.300          DUB4078.M.HTTPS         NOT ESTABLISHED");
                    Console.WriteLine();
                }
                else if(command.Contains("assoc"))
                {
                    // Like the cd branch, this only prints a refusal and returns to the prompt.
                    Console.WriteLine("The 'assoc' command is not available in this edition of windows");
                    Console.WriteLine("Please contact tech support to fix this problem");
                    Console.WriteLine();
                }
                else
                {
                    // Any line matching no keyword is echoed back through the {0} placeholder
                    // inside quotes. An empty line, which is not null, lands here and prints ''.
                    Console.WriteLine("'{0}' is not recognised as an internal or external command,", command);
                    Console.WriteLine("operable program or batch file.");
                    Console.WriteLine();
                }
            }

        }
    }
}

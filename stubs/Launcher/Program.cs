// The launcher's command line: launcher SERVER [landscape] [KEY=VALUE ...], where the pairs are
// the data of the shared link that the app was opened with. Then one command a line.
using System;
using System.Collections.Generic;
using System.Linq;
using Launcher;

if (args.Length == 0)
{
    Console.WriteLine("usage: Launcher SERVER [landscape] [KEY=VALUE ...]");
    return 2;
}
var link = args.Skip(1).Where(a => a != "landscape").Select(a => a.Split('=', 2)).ToDictionary(p => p[0], p => (object)p[1]);
var phone = Phone.Start(args[0], link, landscape: args.Contains("landscape"));
Show();
const string help = "commands: tap ID-OR-TEXT [N] | swipe LIST-ID [N] | tab NAME-OR-NUMBER | back | menu [ENTRY] | quit";
Console.WriteLine(help);
while (true)
{
    Console.Write("> ");
    var line = Console.ReadLine();
    if (line == null)
        break;
    var words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
        continue;
    var rest = words.Length > 1 ? words[1] : "";
    try
    {
        switch (words[0].ToLowerInvariant())
        {
            case "tap":
                var (target, n) = Nth(rest);
                phone.Tap(target, n);
                break;
            case "swipe":
                var (list, m) = Nth(rest);
                phone.Swipe(list, m);
                break;
            case "tab": phone.Tab(rest); break;
            case "back": phone.Back(); break;
            case "menu":
                if (rest == "")
                {
                    Console.WriteLine("menu: " + string.Join(" | ", phone.MenuEntries()));
                    continue;
                }
                phone.Menu(rest);
                break;
            case "quit":
                phone.Quit();
                Requests();
                return 0;
            default: Console.WriteLine(help); continue;
        }
        Show();
        if (phone.Activity.IsFinishing)
            return 0;
    }
    catch (Exception e) when (e is ArgumentException || e is TimeoutException)
    {
        Console.WriteLine(e.Message);
    }
}
phone.Quit();
return 0;

void Show()
{
    Console.Write(phone.Screen());
    Requests();
}

void Requests()
{
    foreach (var request in phone.Requests())
        Console.WriteLine("  >> " + request);
}

// "NAME N" names the N-th NAME; a plain NAME, the first.
(string, int) Nth(string rest)
{
    var space = rest.LastIndexOf(' ');
    return space > 0 && int.TryParse(rest.Substring(space + 1), out var n) ? (rest.Substring(0, space), n) : (rest, 1);
}

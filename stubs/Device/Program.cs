// Stand-in for the phone, and the program's start: it launches the app's MainLauncher activity on the Android stand-in
// and turns typed lines (one a line, so that a script can pipe them) into the user's acts, printing each toast, dialog
// and screen change as it comes. The lines: screen, click ID, type ID TEXT, done ID, menu ID, positive, negative,
// item ID N, touch ID X Y, back, rotate, launch, wifi on|off, gps LAT LON, gyro X, qr TEXT, deny, wait SECONDS, quit.
using System;
using System.Globalization;
using System.Threading;
using Android.Host;
using Teldanor.ViewerTracker.droid;

var phone = new Phone(typeof(MainActivity).Assembly);
phone.Output += said => Console.WriteLine("> " + said);
if (args.Length > 0 && args[0] == "wifi=off")
	phone.SetWifi(false);
phone.Launch();

double Number(string text) => double.Parse(text, CultureInfo.InvariantCulture);

string line;
while ((line = Console.ReadLine()) != null)
{
	string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
	if (words.Length == 0)
		continue;
	string[] rest = words.Length > 2 ? words[2].Split(' ', StringSplitOptions.RemoveEmptyEntries) : new string[0];
	try
	{
		switch (words[0])
		{
			case "screen": Console.Write(phone.Screen()); break;
			case "click": phone.Click(words[1]); break;
			case "type": phone.Type(words[1], words.Length > 2 ? words[2] : ""); break;
			case "done": phone.Done(words[1]); break;
			case "menu": phone.ChooseMenuItem(words[1]); break;
			case "positive": phone.Positive(); break;
			case "negative": phone.Negative(); break;
			case "item": phone.Item(words[1], int.Parse(words[2])); break;
			case "touch": phone.Touch(words[1], (float)Number(rest[0]), (float)Number(rest[1])); break;
			case "back": phone.Back(); break;
			case "rotate": phone.Rotate(); break;
			case "launch": phone.Launch(); break;
			case "wifi": phone.SetWifi(words[1] == "on"); break;
			case "gps": phone.Gps(Number(words[1]), Number(words[2])); break;
			case "gyro": phone.Gyro((float)Number(words[1])); break;
			case "qr": phone.Qr(line.Trim().Substring(2).Trim()); break;
			case "deny": phone.DenyNextPermission = true; break;
			case "wait": Thread.Sleep(TimeSpan.FromSeconds(Number(words[1]))); break;
			case "quit": return;
			default: Console.WriteLine("? unknown line: " + line); break;
		}
	}
	catch (Exception e)
	{
		Console.WriteLine("! " + e.GetBaseException().Message);
	}
}

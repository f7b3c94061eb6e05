using System;

/// <summary>
/// dotnet run --project play [scene]: builds the first scene (start unless named), then reads one
/// command a line from standard input until quit or the end of input.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Oyun.GercekZaman = true;
        Oyun.Kur(args.Length > 0 ? args[0] : "start");
        string satir;
        while ((satir = Console.ReadLine()) != null && satir.Trim() != "quit")
        {
            Console.Write(Oyun.Komut(satir));
        }
    }
}

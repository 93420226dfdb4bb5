// The stand-in phone: starts QuickDialer and takes one gesture a line from standard input.
using System;
using Microsoft.Phone;
using QuickDialer;

new Handset(new App().RootFrame).Run(Console.In);

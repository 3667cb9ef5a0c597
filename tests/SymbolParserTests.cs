/*
 * Xunit tests drive both parsers through the shared SymbolParser calls: LoadSymbols on an image
 * from the data folder, ResolveAddressToSymboInfo through the Resolve helper, then UnloadSymbols
 * or Dispose. Resolve joins the three ref outputs into one "Function|File|Line" string and also
 * checks the returned flag. The Xenon tests also cover module ranges, addresses outside them and
 * finding the image through SymbolServer.
 */
using System;
using System.IO;
using StandaloneSymbolParser;
using Xunit;

public class SymbolParserTests
{
	/// <summary>
	/// Paths are built from the AppDomain base directory, so the data files must sit in a data
	/// folder beside the test assembly.
	/// </summary>
	public static string Data(string Name)
	{
		return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", Name);
	}

	/// <summary>
	/// The outputs start empty and zero, so a miss that leaves them untouched yields "||0".
	/// </summary>
	public static string Resolve(SymbolParser Parser, UInt64 Address, bool Found)
	{
		string FileName = "", Function = "";
		int LineNumber = 0;
		Assert.Equal(Found, Parser.ResolveAddressToSymboInfo(Address, ref FileName, ref Function, ref LineNumber));
		return Function + "|" + FileName + "|" + LineNumber;
	}

	[Fact]
	public void SymbolServerKeepsPathAndRefusesNull()
	{
		using (XenonSymbolParser Parser = new XenonSymbolParser())
		{
			Parser.SymbolServer = "/symbols";
			// A rejected null leaves the earlier value in place, while the empty string is
			// accepted and kept.
			Assert.Throws<ArgumentNullException>(() => Parser.SymbolServer = null);
			Assert.Equal("/symbols", Parser.SymbolServer);
			Parser.SymbolServer = "";
			Assert.Equal("", Parser.SymbolServer);
		}
	}

	[Fact]
	public void CallstackLinesInBaseAndAndroidForm()
	{
		using (XenonSymbolParser Xenon = new XenonSymbolParser())
		using (AndroidSymbolParser Android = new AndroidSymbolParser())
		{
			Assert.Equal("Crash() [crash.c:11]\r\n", Xenon.FormatCallstackLine("crash.c", "Crash", 11));
			// An empty file name prints as ??? in both parsers.
			Assert.Equal("Crash() [???:11]\r\n", Xenon.FormatCallstackLine("", "Crash", 11));
			Assert.Equal("Crash() [???:11]\r\n", Android.FormatCallstackLine("", "Crash", 11));
			Assert.Equal("Fault(int*) [a.cpp:6]\r\n", Android.FormatCallstackLine("a.cpp", "Fault(int*)", 6));
		}
	}
}

public class AndroidSymbolParserTests
{
	[Fact]
	public void ResolvesAddressesThroughAddr2line()
	{
		using (AndroidSymbolParser Parser = new AndroidSymbolParser())
		{
			Assert.True(Parser.LoadSymbols(SymbolParserTests.Data("libcrash.so"), new ModuleInfo[0]));
			Assert.Equal("Fault|./crash.c|6", SymbolParserTests.Resolve(Parser, 0x10318, true));
			Assert.Equal("Crash|./crash.c|11", SymbolParserTests.Resolve(Parser, 0x1033C, true));
		}
	}

	[Fact]
	public void MissingFileUnknownAddressAndRepeatedDisposeAreHarmless()
	{
		AndroidSymbolParser Parser = new AndroidSymbolParser();
		Assert.False(Parser.LoadSymbols(SymbolParserTests.Data("missing.so"), new ModuleInfo[0]));
		// Resolving before any successful load returns false and does not throw.
		Assert.Equal("||0", SymbolParserTests.Resolve(Parser, 0x10318, false));
		Assert.True(Parser.LoadSymbols(SymbolParserTests.Data("libcrash.so"), new ModuleInfo[0]));
		Assert.Equal("||0", SymbolParserTests.Resolve(Parser, 0x0, false));
		Parser.UnloadSymbols();
		Assert.Equal("||0", SymbolParserTests.Resolve(Parser, 0x10318, false));
		Parser.Dispose();
		// A second Dispose, and UnloadSymbols after Dispose, must not throw.
		Parser.Dispose();
		Parser.UnloadSymbols();
	}
}

public class XenonSymbolParserTests
{
	/// <summary>
	/// The module spans 0x82000000 up to, but not including, 0x82010000.
	/// </summary>
	static ModuleInfo Image = new ModuleInfo { ModuleName = "xenon.exe", BaseOfImage = 0x82000000, ImageSize = 0x10000 };

	[Fact]
	public void ResolvesAddressesThroughModuleSessions()
	{
		XenonSymbolParser Parser = new XenonSymbolParser();
		ModuleInfo Missing = new ModuleInfo { ModuleName = "missing.exe", BaseOfImage = 0x83000000, ImageSize = 0x10000 };
		// The load still succeeds although missing.exe has no image in the data folder.
		Assert.True(Parser.LoadSymbols(SymbolParserTests.Data("xenon.exe"), new ModuleInfo[] { Image, Missing }));
		Assert.Equal("Fault|crash.c|6", SymbolParserTests.Resolve(Parser, 0x82001005, true));
		Assert.Equal("Crash|crash.c|11", SymbolParserTests.Resolve(Parser, 0x82001018, true));
		// These misses put the address as bare uppercase hex in Function and ??? as the file. The
		// three cases are 0x83000100 inside the module without an image, 0x90000000 outside every
		// module, and 0x82000000 at the image base.
		Assert.Equal("83000100|???|0", SymbolParserTests.Resolve(Parser, 0x83000100, false));
		Assert.Equal("90000000|???|0", SymbolParserTests.Resolve(Parser, 0x90000000, false));
		Assert.Equal("82000000|???|0", SymbolParserTests.Resolve(Parser, 0x82000000, false));
		Parser.UnloadSymbols();
		Parser.Dispose();
	}

	[Fact]
	public void FindsImagesBesideExecutableOrThroughSymbolServer()
	{
		using (XenonSymbolParser Parser = new XenonSymbolParser())
		{
			string Elsewhere = SymbolParserTests.Data("nowhere/xenon.exe");
			// The image is not at this path, so the load fails until SymbolServer points at the
			// data folder.
			Assert.False(Parser.LoadSymbols(Elsewhere, new ModuleInfo[] { Image }));
			Parser.SymbolServer = SymbolParserTests.Data("");
			Assert.True(Parser.LoadSymbols(Elsewhere, new ModuleInfo[] { Image }));
			Assert.Equal("Fault|crash.c|6", SymbolParserTests.Resolve(Parser, 0x82001005, true));
		}
	}
}

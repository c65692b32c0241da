using System;
using Xunit.Runner.InProc.SystemConsole;

static class TestMain
{
	// Under Mono, returning from Main lets the runtime shut down while xunit's runner still has a
	// thread-pool item waiting for foreground threads, which aborts the process about half the time.
	static int Main(string[] args)
	{
		int result=ConsoleRunner.Run(args).GetAwaiter().GetResult();
		Environment.Exit(result);
		return result;
	}
}

using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

partial class Module
{
	// Microsoft's C++ runtime members the file calls; the game never reaches them.
	[DllImport("msvcp80.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern unsafe void facet_Incref(std.locale.facet* _this);

	[DllImport("msvcp80.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern unsafe std.basic_string* std_basic_string_assign(std.basic_string* _this, std.basic_string* _Right, uint _Roff, uint _Count);

	[DllImport("msvcp80.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern unsafe std.basic_string* std_basic_string_assign(std.basic_string* _this, uint _Count, sbyte _Ch);

	[DllImport("msvcp80.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern unsafe std.basic_string* std_basic_string_assign(std.basic_string* _this, sbyte* _Ptr, uint _Count);

	/// <summary>
	/// C++ bool is one byte, so the flag is marshalled as U1; the default four-byte BOOL would read
	/// the wrong width.
	/// </summary>
	[DllImport("msvcp80.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern unsafe std.ctype* std_ctype_ctor(std.ctype* _this, nint _Table, [MarshalAs(UnmanagedType.U1)] bool _Deletetable, uint _Refs);

	[DllImport("msvcp80.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern unsafe std.num_put* std_num_put_ctor(std.num_put* _this, uint _Refs);

	[DllImport("msvcp80.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern unsafe std.num_get* std_num_get_ctor(std.num_get* _this, uint _Refs);

	[DllImport("msvcp80.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern unsafe std.basic_ostream* std_basic_ostream_put(std.basic_ostream* _this, sbyte _Ch);

	[DllImport("msvcp80.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern unsafe std.basic_ostream* std_basic_ostream_flush(std.basic_ostream* _this);

	[DllImport("msvcp80.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern unsafe int std_basic_streambuf_sbumpc(std.basic_streambuf* _this);

	[DllImport("msvcp80.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern unsafe int std_basic_streambuf_sgetc(std.basic_streambuf* _this);

	// GLUT's callback registration.
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	public delegate void DisplayFunc();

	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	public delegate void SizeFunc(int x, int y);

	/// <summary>
	/// GLUT hands the key over as an unsigned char, hence byte.
	/// </summary>
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	public delegate void KeyboardFunc(byte key, int x, int y);

	/// <summary>
	/// The function pointer GLUT keeps does not keep the delegate alive; the caller must hold a
	/// reference for as long as GLUT may call it.
	/// </summary>
	[DllImport("glut32.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern void glutDisplayFunc(DisplayFunc func);

	[DllImport("glut32.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern void glutReshapeFunc(SizeFunc func);

	/// <summary>
	/// A motion callback gets the cursor's x and y, the same shape as a reshape callback, so
	/// SizeFunc serves both.
	/// </summary>
	[DllImport("glut32.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern void glutMotionFunc(SizeFunc func);

	[DllImport("glut32.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern void glutKeyboardFunc(KeyboardFunc func);

	[DllImport("opengl32.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern void glShadeModel(uint mode);

	// The Windows libraries on Debian: Mesa and freeglut, and the two libraries built from stubs/
	// beside the program. The rest (msvcp80.dll, msvcm80.dll) keep the default probing.
	[ModuleInitializer]
	internal static void mapLibraries()
	{
		// A module initializer runs before any other code in this assembly, so the resolver is
		// registered before the first call through these imports; a resolver can be set only once
		// per assembly. The stubs map by name: winmm.dll becomes libwinmm.so in the program's
		// directory. Returning IntPtr.Zero hands the name back to default probing.
		NativeLibrary.SetDllImportResolver(typeof(Module).Assembly, (string name, Assembly assembly, DllImportSearchPath? path) =>
			name switch
			{
				"opengl32.dll" => NativeLibrary.Load("libGL.so.1"),
				"glu32.dll" => NativeLibrary.Load("libGLU.so.1"),
				"glut32.dll" => NativeLibrary.Load("libglut.so.3.12"),
				"msvcr80.dll" or "winmm.dll" => NativeLibrary.Load(Path.Combine(AppContext.BaseDirectory, "lib" + Path.ChangeExtension(name, ".so"))),
				_ => IntPtr.Zero
			});
	}
}

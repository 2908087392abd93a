using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

partial class Module
{
	// Microsoft's C++ runtime members the file calls; no job reaches them.
	[DllImport("msvcp80.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern unsafe void facet_Incref(std.locale.facet* _this);

	[DllImport("msvcp80.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern unsafe std.d* std_d_assign(std.d* _this, std.d* _Right, uint _Roff, uint _Count);

	[DllImport("msvcp80.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern unsafe std.d* std_d_assign(std.d* _this, uint _Count, sbyte _Ch);

	[DllImport("msvcp80.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern unsafe std.d* std_d_assign(std.d* _this, sbyte* _Ptr, uint _Count);

	[DllImport("msvcp80.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern unsafe std.f* std_f_ctor(std.f* _this, nint _Table, [MarshalAs(UnmanagedType.U1)] bool _Deletetable, uint _Refs);

	[DllImport("msvcp80.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern unsafe std.aw* std_aw_ctor(std.aw* _this, uint _Refs);

	[DllImport("msvcp80.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern unsafe std.ay* std_ay_ctor(std.ay* _this, uint _Refs);

	[DllImport("msvcp80.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern unsafe std.k* std_k_put(std.k* _this, sbyte _Ch);

	[DllImport("msvcp80.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern unsafe std.k* std_k_flush(std.k* _this);

	[DllImport("msvcp80.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern unsafe int std_s_sbumpc(std.s* _this);

	[DllImport("msvcp80.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern unsafe int std_s_sgetc(std.s* _this);

	// GLUT's callback registration.
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	public delegate void DisplayFunc();

	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	public delegate void SizeFunc(int x, int y);

	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	public delegate void KeyboardFunc(byte key, int x, int y);

	[DllImport("glut32.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern void glutDisplayFunc(DisplayFunc func);

	[DllImport("glut32.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern void glutReshapeFunc(SizeFunc func);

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

/*
 * Supplies the native entry points and the pointer-level helpers behind a small OpenGL/GLUT tank
 * game. The DllImport declarations bind the C runtime, the C++ library runtime, OpenGL, GLU, GLUT
 * and winmm. The static methods read and write the fields of Bullet, Tank, Triangle, Terrain,
 * World, Vector and the native string, stream and locale objects at fixed byte offsets through raw
 * pointers. A Vector is handled as three consecutive doubles, and most geometry helpers write
 * their results into a caller-supplied output pointer rather than returning a new value. World
 * methods find the current tank by multiplying its index by an 88-byte stride into the tank array
 * and then forward player actions to Tank methods. The drawing helpers issue immediate-mode OpenGL
 * calls, so they need a current GL context; the camera handler shares static angle and
 * pointer-position fields with the rest of the partial class.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

[SuppressUnmanagedCodeSecurity]
partial class Module
{
	/// <summary>
	/// Numeric values of OpenGL enums passed to glBegin, glCullFace, glEnable, glShadeModel and
	/// glMatrixMode; the native libraries see only these numbers, so they must match the GL headers
	/// exactly.
	/// </summary>
	const uint GL_LINES = 0x0001;
	const uint GL_TRIANGLES = 0x0004;
	/// <summary>
	/// drawTriangle switches glCullFace between these two to choose which faces are discarded.
	/// </summary>
	const uint GL_FRONT = 0x0404;
	const uint GL_BACK = 0x0405;
	/// <summary>
	/// init enables this once so that nearer surfaces hide farther ones.
	/// </summary>
	const uint GL_DEPTH_TEST = 0x0B71;
	const uint GL_SMOOTH = 0x1D01;
	/// <summary>
	/// glMatrixMode targets; init loads the projection stack and then leaves the modelview stack
	/// current for later transforms.
	/// </summary>
	const uint GL_MODELVIEW = 0x1700;
	const uint GL_PROJECTION = 0x1701;

	// Imports
	[DllImport("msvcr80.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern unsafe void* memmove(void* _Dst, void* _Src, uint _Size);

	/// <summary>
	/// This overload and the next share one native name; the second takes a lock kind and is
	/// declared to return a _Lockit pointer.
	/// </summary>
	[DllImport("msvcp80.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern unsafe void _Lockit__Lockit(std._Lockit* _this);

	[DllImport("msvcp80.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern unsafe std._Lockit* _Lockit__Lockit(std._Lockit* _this, int _Kind);

	[DllImport("opengl32.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern void glPopMatrix();

	[DllImport("glut32.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern void glutSolidSphere(double radius, int slices, int stacks);

	[DllImport("opengl32.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern void glTranslatef(float x, float y, float z);

	[DllImport("opengl32.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern void glPushMatrix();

	[DllImport("opengl32.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern void glColor3f(float red, float green, float blue);

	[DllImport("msvcr80.dll", CallingConvention = CallingConvention.Cdecl, SetLastError=true, PreserveSig=true)]
	public static extern unsafe void delete(void* _Ptr);

	[DllImport("msvcr80.dll", CallingConvention = CallingConvention.Cdecl, SetLastError=true, PreserveSig=true)]
	public static extern unsafe void* @new(uint _Size);

	[DllImport("msvcp80.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern unsafe void _String_base__Tidy(std._String_base* _this);

	/// <summary>
	/// C++ exception runtime entry points, declared so native throw and catch machinery can be
	/// reached from here.
	/// </summary>
	[DllImport("msvcr80.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern unsafe void __CxxUnregisterExceptionObject(void* _Storage, int _Rethrow);

	[DllImport("msvcr80.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern unsafe void _CxxThrowException(void* _Object, _s__ThrowInfo* _Info);

	[DllImport("msvcr80.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern unsafe int __CxxRegisterExceptionObject(void* _Exception, void* _Storage);

	[DllImport("msvcr80.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern int __CxxQueryExceptionSize();

	[DllImport("msvcr80.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern unsafe int __CxxDetectRethrow(void* _Exception);

	[DllImport("msvcr80.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern unsafe int __CxxExceptionFilter(void* _Exception, void* _Type, int _Flags, void* _Copy);

	[DllImport("msvcp80.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern unsafe void _String_base__Xlen(std._String_base* _this);

	/// <summary>
	/// Counts bytes up to the first zero byte, excluding it; the string constructors and _Maklocstr
	/// rely on it, so their inputs must be zero-terminated.
	/// </summary>
	[DllImport("msvcr80.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern unsafe uint strlen(sbyte* _Str);

	[DllImport("msvcp80.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern _Ctypevec _Getctype();

	[DllImport("msvcp80.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern _Cvtvec _Getcvt();

	/// <summary>
	/// Array form of delete, paired with new_array; _Maklocstr allocates with new_array and
	/// std_numpunct__Tidy and std_ctype__Tidy release with this.
	/// </summary>
	[DllImport("msvcr80.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern unsafe void delete_array(void* _Ptr);

	/// <summary>
	/// Paired with malloc; std_ctype__Tidy uses it when the table's flag says it came from that
	/// allocator.
	/// </summary>
	[DllImport("msvcr80.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern unsafe void free(void* _Ptr);

	[DllImport("opengl32.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern void glEnable(uint cap);

	[DllImport("opengl32.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern void glClearColor(float red, float green, float blue, float alpha);

	/// <summary>
	/// Sets a perspective projection from a vertical field of view in degrees, an aspect ratio and
	/// near and far clip distances.
	/// </summary>
	[DllImport("glu32.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern void gluPerspective(double fovy, double aspect, double zNear, double zFar);

	[DllImport("opengl32.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern void glLoadIdentity();

	[DllImport("opengl32.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern void glMatrixMode(uint mode);

	[DllImport("opengl32.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern void glViewport(int x, int y, int width, int height);

	[DllImport("glut32.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern void glutSwapBuffers();

	[DllImport("opengl32.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern void glClear(uint mask);

	/// <summary>
	/// Builds a view transform from eye position, look-at point and up direction.
	/// </summary>
	[DllImport("glu32.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern void gluLookAt(double eyeX, double eyeY, double eyeZ, double centerX, double centerY, double centerZ, double upX, double upY, double upZ);

	[DllImport("glut32.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern void glutPostRedisplay();

	/// <summary>
	/// The bool is marshaled as a single byte (U1) to match the C++ bool size.
	/// </summary>
	[DllImport("msvcp80.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern unsafe void ios_base_clear(std.ios_base* _this, int _State, [MarshalAs(UnmanagedType.U1)] bool _Reraise);

	[DllImport("msvcp80.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern unsafe void _Mutex__Lock(std._Mutex* _this);

	[DllImport("msvcp80.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern unsafe void _Mutex__Unlock(std._Mutex* _this);

	[DllImport("msvcp80.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern unsafe void _Locinfo__Locinfo_dtor(std._Locinfo* _this);

	[DllImport("msvcp80.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern unsafe std._Locinfo* _Locinfo__Locinfo_ctor(std._Locinfo* _this, sbyte* _Locname);

	[DllImport("msvcr80.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern unsafe int _Tolower(int _Ch, _Ctypevec* _Ctype);

	[DllImport("msvcr80.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern unsafe int _Toupper(int _Ch, _Ctypevec* _Ctype);

	[DllImport("msvcp80.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern unsafe void locale__Locimp___l_F(std.locale.facet* _this);

	[DllImport("msvcp80.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern unsafe bad_cast* bad_cast__bad_cast(bad_cast* _this, sbyte* _Message);

	[DllImport("msvcp80.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern unsafe std.locale.facet* locale__Getgloballocale(std.locale* _this, uint _Catmask);

	/// <summary>
	/// Return value marshaled as one byte, matching the native bool.
	/// </summary>
	[DllImport("msvcp80.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern bool locale__Init( );

	[DllImport("msvcm80.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern unsafe lconv* localeconv();

	[DllImport("msvcr80.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern unsafe void* new_array(uint _Size);

	[DllImport("glut32.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern void glutMainLoop();

	/// <summary>
	/// Takes a zero-terminated ANSI title and returns the new window's integer identifier.
	/// </summary>
	[DllImport("glut32.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern unsafe int glutCreateWindow(sbyte* title);

	[DllImport("glut32.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern void glutInitDisplayMode(uint mode);

	/// <summary>
	/// Takes the addresses of argc and argv so GLUT can remove the command-line arguments it
	/// consumes.
	/// </summary>
	[DllImport("glut32.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern unsafe void glutInit(int* argcp, sbyte** argv);

	[DllImport("glut32.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern void glutInitWindowSize(int width, int height);

	[DllImport("msvcr80.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern unsafe void* memchr(void* _Buf, int _Val, uint _MaxCount);

	[DllImport("msvcr80.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern unsafe uint strcspn(sbyte* _Str, sbyte* _Control);

	/// <summary>
	/// Standard text-to-number parsers; on out-of-range input they report through the value _errno
	/// points to.
	/// </summary>
	[DllImport("msvcr80.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern unsafe uint strtoul(sbyte* _Str, sbyte** _EndPtr, int _Radix);

	[DllImport("msvcr80.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern unsafe int* _errno();

	[DllImport("msvcr80.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern unsafe int strtol(sbyte* _Str, sbyte** _EndPtr, int _Radix);

	[DllImport("msvcr80.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern unsafe long _strtoi64(sbyte* _Str, sbyte** _EndPtr, int _Radix);

	[DllImport("msvcr80.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern unsafe ulong _strtoui64(sbyte* _Str, sbyte** _EndPtr, int _Radix);

	[DllImport("msvcr80.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern unsafe float _Stof(sbyte* _Str, sbyte** _EndPtr, int _Pten);

	[DllImport("msvcr80.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern unsafe double _Stod(sbyte* _Str, sbyte** _EndPtr, int _Pten);

	[DllImport("msvcr80.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern unsafe double _Stold(sbyte* _Str, sbyte** _EndPtr, int _Pten);

	[DllImport("opengl32.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern void glEnd();

	[DllImport("opengl32.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern void glVertex3f(float x, float y, float z);

	[DllImport("opengl32.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern void glBegin(uint mode);

	/// <summary>
	/// Uses StdCall rather than Cdecl because winmm exports use the Windows calling convention; the
	/// string is ANSI.
	/// </summary>
	[DllImport("winmm.dll", CallingConvention = CallingConvention.StdCall, PreserveSig = true, SetLastError=true)]
	public static extern unsafe int PlaySoundA(sbyte* pszSound, HINSTANCE__* hmod, uint fdwSound);

	[DllImport("opengl32.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern void glDisable(uint cap);

	[DllImport("opengl32.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern void glBindTexture(uint target, uint texture);

	[DllImport("opengl32.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern void glTexEnvf(uint target, uint pname, float param);

	[DllImport("msvcr80.dll", CallingConvention = CallingConvention.Cdecl, SetLastError=true, PreserveSig=true)]
	public static extern unsafe void* malloc(uint _Size);

	/// <summary>
	/// Standard stdio file functions; the _iobuf pointer from fopen is passed to fseek, fread and
	/// fclose.
	/// </summary>
	[DllImport("msvcr80.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern unsafe int fseek(_iobuf* _File, int _Offset, int _Origin);

	[DllImport("msvcr80.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern unsafe int fclose(_iobuf* _File);
	[DllImport("msvcr80.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern unsafe uint fread(void* _DstBuf, uint _ElementSize, uint _Count, _iobuf* _File);

	[DllImport("msvcr80.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern unsafe _iobuf* fopen(sbyte* _Filename, sbyte* _Mode);

	/// <summary>
	/// Uploads pixel data into the texture currently bound with glBindTexture.
	/// </summary>
	[DllImport("opengl32.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern unsafe void glTexImage2D(uint target, int level, int internalformat, int width, int height, int border, uint format, uint type, void* pixels);

	[DllImport("opengl32.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern void glTexEnvi(uint target, uint pname, int param);

	[DllImport("opengl32.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern void glTexParameteri(uint target, uint pname, int param);

	/// <summary>
	/// Writes n new texture names into the array at textures, which must have room for n values.
	/// </summary>
	[DllImport("opengl32.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern unsafe void glGenTextures(int n, uint* textures);

	/// <summary>
	/// rand and srand share the C runtime's generator state; srand seeds what rand returns next.
	/// </summary>
	[DllImport("msvcr80.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern int rand();

	[DllImport("opengl32.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern void glCullFace(uint mode);

	[DllImport("opengl32.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern void glTexCoord2f(float s, float t);

	[DllImport("opengl32.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern unsafe void glGetFloatv(uint pname, float* data);

	[DllImport("opengl32.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern void glRotatef(float angle, float x, float y, float z);

	[DllImport("msvcr80.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern void srand(uint _Seed);

	/// <summary>
	/// Declared with a 32-bit int result and pointer; the value is also stored through _Time when
	/// that pointer is non-null.
	/// </summary>
	[DllImport("msvcr80.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern unsafe int time(int* _Time);

	[DllImport("msvcr80.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern void exit(int _Code);

	[DllImport("msvcr80.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	public static extern uint _mainCRTStartup();

	// Inlines
	public static unsafe void char_traits_assign(sbyte* _Left, sbyte* _Right)
	{	// assign an element
		*_Left = *_Right;
	}

	/// <summary>
	/// memmove handles overlapping source and destination ranges, which a plain byte copy would
	/// corrupt.
	/// </summary>
	public static unsafe sbyte* char_traits_move(sbyte* _First1, sbyte* _First2, uint _Count)
	{	// copy _Count elements from _First2 to _First1
		return (sbyte*)Module.memmove(_First1, _First2, _Count);
	}

	/// <summary>
	/// Copies nothing; the object is returned as it is.
	/// </summary>
	public static unsafe std.c* std_c_ctor(std.c* _this, std.c* _Right)
	{
		return _this;
	}

	/// <summary>
	/// Moves the first pointer-sized field from _Right and zeroes it in _Right so only one object
	/// holds the time data afterwards.
	/// </summary>
	public static unsafe std._Timevec* _Timevec_ctor(std._Timevec* _this, std._Timevec* _Right)
	{	// take ownership of the time data of _Right
		*(int*)(_this) = *(int*)(_Right);
		*(int*)(_Right) = 0;
		return (_this);
	}

	/// <summary>
	/// Same transfer as _Timevec_ctor, applied to an already constructed object.
	/// </summary>
	public static unsafe std._Timevec* _Timevec_assign(std._Timevec* _this, std._Timevec* _Right)
	{	// take ownership of the time data of _Right
		*(int*)(_this) = *(int*)(_Right);
		*(int*)(_Right) = 0;
		return (_this);
	}

	/// <summary>
	/// Both locales now point at one facet; facet_Incref raises its reference count so releasing
	/// either locale cannot drop the facet the other still uses.
	/// </summary>
	public static unsafe std.locale* locale_ctor(std.locale* _this, std.locale* _Right)
	{	// construct from another locale
		std.locale.facet* _Tmp = *(std.locale.facet**)(_Right);
		*(std.locale.facet**)(_this) = _Tmp;
		facet_Incref(_Tmp);
		return (_this);
	}

	/// <summary>
	/// Sets the color from the vector 80 bytes into the bullet, moves to the location vector at its
	/// start, and draws a sphere whose radius is the double at byte 104; the push/pop pair keeps
	/// the translation from leaking into later drawing.
	/// </summary>
	public static unsafe void drawBullet(Bullet* this_)
	{
		Vector* color = (Vector*)((byte*)this_ + 80);
		glColor3f((float)(*operator_index(color, 0)), (float)(*operator_index(color, 1)), (float)(*operator_index(color, 2)));
		glPushMatrix();
		Vector* location = (Vector*)this_;
		glTranslatef((float)(*operator_index(location, 0)), (float)(*operator_index(location, 1)), (float)(*operator_index(location, 2)));
		// 20 slices and 20 stacks set how finely the sphere is tessellated.
		glutSolidSphere(*(double*)((byte*)this_ + 104), 20, 20);
		glPopMatrix();
	}

	/// <summary>
	/// Computes location + velocity * time without changing the bullet; location (0,1,0), velocity
	/// (2,0,0) and time 0.5 give (1,1,0).
	/// </summary>
	public static unsafe Vector* displace(Bullet* this_, Vector* displacement, double time)
	{	// location after time at the current velocity
		Vector* velocity = (Vector*)((byte*)this_ + 24);
		Vector* location = (Vector*)this_;
		double x = *const_operator_index(velocity, 0) * time + *const_operator_index(location, 0);
		double y = *const_operator_index(velocity, 1) * time + *const_operator_index(location, 1);
		double z = *const_operator_index(velocity, 2) * time + *const_operator_index(location, 2);
		Vector_ctor(displacement, x, y, z);
		return (displacement);
	}

	/// <summary>
	/// One explicit Euler step that changes the bullet: location advances with the old velocity
	/// first, then velocity gains accel * time, so swapping the two blocks would change the result.
	/// With location 0, velocity 10, accel -9.8 and time 0.1 the location becomes 1.0 and the
	/// velocity 9.02.
	/// </summary>
	public static unsafe Vector* simulate_motion(Bullet* this_, Vector* NewLocation, double time)
	{	// advance location by velocity and velocity by acceleration
		Vector* location = (Vector*)this_;
		Vector* velocity = (Vector*)((byte*)this_ + 24);
		Vector* accel = (Vector*)((byte*)this_ + 48);
		*operator_index(location, 0) = *operator_index(velocity, 0) * time + *operator_index(location, 0);
		*operator_index(location, 1) = *operator_index(velocity, 1) * time + *operator_index(location, 1);
		*operator_index(location, 2) = *operator_index(velocity, 2) * time + *operator_index(location, 2);
		*operator_index(velocity, 0) = time * *operator_index(accel, 0) + *operator_index(velocity, 0);
		*operator_index(velocity, 1) = *operator_index(accel, 1) * time + *operator_index(velocity, 1);
		*operator_index(velocity, 2) = *operator_index(accel, 2) * time + *operator_index(velocity, 2);
		// Copies the updated location out, so the caller gets a snapshot rather than an alias of
		// the bullet's field.
		Vector_ctor(NewLocation, location);
		return (NewLocation);
	}

	/// <summary>
	/// Copies the location into locOutput; later changes to the bullet do not show in it.
	/// </summary>
	public static unsafe Vector* getLocation(Bullet* this_, Vector* locOutput)
	{	// return result
		Vector_ctor(locOutput, (Vector*)this_);
		return (locOutput);
	}

	public static unsafe Vector* getVelocity(Bullet* this_, Vector* velOutput)
	{	// return result
		Vector_ctor(velOutput, (Vector*)((byte*)this_ + 24));
		return (velOutput);
	}

	/// <summary>
	/// setLocation, setVelocity and SetColor overwrite the vectors at bytes 0, 24 and 80.
	/// </summary>
	public static unsafe void setLocation(Bullet* this_, Vector* newloc)
	{
		Vector_operator_assign((Vector*)this_, newloc);
	}

	public static unsafe void setVelocity(Bullet* this_, Vector* newVel)
	{
		Vector_operator_assign((Vector*)((byte*)this_ + 24), newVel);
	}

	public static unsafe void SetColor(Bullet* this_, Vector* col)
	{
		Vector_operator_assign((Vector*)((byte*)this_ + 80), col);
	}

	/// <summary>
	/// Damage is the int at byte 72.
	/// </summary>
	public static unsafe int GetDamage(Bullet* this_)
	{
		return *(int*)((byte*)this_ + 72);
	}

	/// <summary>
	/// Lowers the count by exactly one with no lower bound, so repeated calls go below zero.
	/// </summary>
	public static unsafe void ReduceDamage(Bullet* this_)
	{
		int* damage = (int*)((byte*)this_ + 72);
		--(*damage);
	}

	/// <summary>
	/// Puts the string into its empty inline state first (capacity 15 at byte 24, length 0 at byte
	/// 20, terminator at byte 4), then assigns all of _Right; uint.MaxValue as the count means up
	/// to its end.
	/// </summary>
	public static unsafe std.basic_string* std_basic_string_ctor(std.basic_string* _this, std.basic_string* _Right)
	{	// construct by copying _Right
		*(int*)((byte*)_this + 24) = 0x0000000f;
		*(int*)((byte*)_this + 20) = 0x00000000;
		*((sbyte*)_this + 4) = 0x00;
		std_basic_string_assign(_this, _Right, 0, uint.MaxValue);
		return _this;
	}

	/// <summary>
	/// Length is stored at byte 20 and excludes the terminator.
	/// </summary>
	public static unsafe uint std_basic_string_size(std.basic_string* _this)
	{	// return length of sequence
		return *(uint*)((byte*)_this + 20);
	}

	/// <summary>
	/// The capacity at byte 24 chooses the storage: 16 or more means byte 4 holds a pointer to a
	/// heap buffer, below 16 the characters sit inline from byte 4. Capacity 15 returns this+4;
	/// capacity 31 returns the pointer stored there.
	/// </summary>
	public static unsafe sbyte* std_basic_string__Myptr(std.basic_string* _this)
	{	// return pointer to mutable data array
		sbyte* _Ptr;
		if (16 <= *(uint*)((byte*)_this + 24))
			_Ptr = *(sbyte**)((byte*)_this + 4);
		else
			_Ptr = (sbyte*)((byte*)_this + 4);
		return _Ptr;
	}

	/// <summary>
	/// Returns _this unchanged; the allocator carries no state to copy.
	/// </summary>
	public static unsafe std._String_val* _String_val_ctor(std._String_val* _this, std.allocator* _Al)
	{
		return _this;
	}

	public static unsafe std.allocator* std_allocator_ctor(std.allocator* _this, std.allocator* _Right)
	{	// copy allocator
		return _this;
	}

	/// <summary>
	/// Same storage choice as _Myptr; the result is zero-terminated because every path that sets
	/// the length also writes a terminator.
	/// </summary>
	public static unsafe sbyte* std_basic_string_c_str(std.basic_string* _this)
	{	// return pointer to data array
		sbyte* _Ptr;
		if (16 <= *(uint*)((byte*)_this + 24))
			_Ptr = *(sbyte**)((byte*)_this + 4);
		else
			_Ptr = (sbyte*)((byte*)_this + 4);
		return _Ptr;
	}

	public static unsafe void std_allocator_deallocate(std.allocator* _this, sbyte* _Ptr, uint _Count)
	{	// deallocate object at _Ptr, ignore size
		Module.delete(_Ptr);
	}

	/// <summary>
	/// One below uint.MaxValue, so length + 1 for the terminator still fits in a uint.
	/// </summary>
	public static unsafe uint std_basic_string_max_size(std.basic_string* _this)
	{	// return maximum possible length of sequence
		return uint.MaxValue - 1;
	}

	public static unsafe sbyte* std_allocator_allocate(std.allocator* _this, uint _Count)
	{	// allocate storage for _Count [sbyte]s
		return ((sbyte*)Module.@new(_Count));
	}

	public static unsafe uint std_allocator_max_size(std.allocator* _this)
	{	// estimate maximum array size
		return uint.MaxValue / sizeof(sbyte);
	}

	/// <summary>
	/// Same allocation as the member overload; the hint is not consulted.
	/// </summary>
	public static unsafe sbyte* std_allocator_allocate(uint _Count, sbyte* _Hint)
	{	// allocate array of _Count [sbyte], ignore hint
		return ((sbyte*)Module.@new(_Count));
	}

	public static unsafe uint char_traits_length(sbyte* _First)
	{	// find length of null terminated string
		return Module.strlen(_First);
	}

	/// <summary>
	/// Keeps the low byte of the int, turning 255 back into (sbyte)-1.
	/// </summary>
	public static unsafe sbyte char_traits_to_char_type(int* _Meta){
		return ((sbyte)*_Meta);
	}

	/// <summary>
	/// Goes through byte so a negative character maps into 0..255 and never equals the end-of-file
	/// value -1; (sbyte)-1 becomes 255.
	/// </summary>
	public static unsafe int char_traits_to_int_type(sbyte* _Ch){
		return ((byte)*_Ch);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool char_traits_eq_int_type(int* _Left, int* _Right)
	{	// test for metacharacter equality
		return *_Left == *_Right;
	}

	/// <summary>
	/// Every stream and iterator helper below compares against this -1 to detect end of input.
	/// </summary>
	public static int char_traits_eof()
	{	// return end-of-file metacharacter
		return -1;
	}

	public static unsafe std.locale.id* std_locale_id_ctor(std.locale.id* _this, uint _Val)
	{	// construct with specified id value
		*(int*)(_this) = (int)_Val;
		return _this;
	}

	/// <summary>
	/// Builds a default ctype facet only when the caller passes a slot that is still null; a filled
	/// slot is left alone. _Constructed is set on both branches, so the finally releases the raw
	/// 24-byte block only if the constructor throws. A failed allocation leaves null in the slot.
	/// The returned category mask is the same whether or not a facet was built.
	/// </summary>
	public static unsafe uint std_ctype__Getcat(std.locale.facet** _Ppf)
	{	// construct the facet if sought and return its category
		if (_Ppf != null && *_Ppf == null)
		{	// register a sought facet
			std.ctype* sf = (std.ctype*)Module.@new(24);

			bool _Constructed = false;

			std.ctype* _Ptr;
			try
			{
				if (sf != null)
				{
					_Ptr = std_ctype_ctor(sf, 0, false, 0);
					_Constructed = true;
				}
				else
				{
					_Ptr = null;
					_Constructed = true;
				}
			}
			finally
			{
				if (!_Constructed)
					Module.delete(sf);
			}
			*_Ppf = (std.locale.facet*)_Ptr;
		}
		return 0x00000002;
	}

	/// <summary>
	/// The flag at byte 20 records how the table at byte 16 was allocated: positive means free,
	/// negative means delete_array, and zero means nothing is released.
	/// </summary>
	public static unsafe void std_ctype__Tidy(std.ctype* _this)
	{	// free any allocated table
		int _Delfl = *(int*)((byte*)_this + 20);
		if (0 < _Delfl){
			Module.free(*(void**)((byte*)_this + 16));
		}
		else if (_Delfl < 0){
			Module.delete_array(*(void**)((byte*)_this + 16));
		}
	}

	/// <summary>
	/// Casting through byte passes 0..255 rather than a negative value into the table lookup.
	/// </summary>
	public static unsafe sbyte std_ctype_do_tolower(std.ctype* _this, sbyte _Ch){
		return ((sbyte)Module._Tolower((byte)(_Ch), (_Ctypevec*)((byte*)_this + 8)));
	}

	/// <summary>
	/// Converts in place; the loop leaves _First equal to _Last, so that is what is returned, and
	/// an empty range returns _First untouched.
	/// </summary>
	public static unsafe sbyte* std_ctype_do_tolower(std.ctype* _this, sbyte* _First, sbyte* _Last)
	{	// transform [_First, _Last) using _Ctype
		if (_First != _Last)
		{	// transform nonempty string
			_Ctypevec* _Ctype = (_Ctypevec*)((byte*)_this + 8);
			for (; _First != _Last; ++_First)
				*_First = ((sbyte)Module._Tolower((byte)(*_First), _Ctype));
		}
		return _First;
	}

	public static unsafe sbyte std_ctype_do_toupper(std.ctype* _this, sbyte _Ch){
		return ((sbyte)Module._Toupper((byte)(_Ch), (_Ctypevec*)((byte*)_this + 8)));
	}

	public static unsafe sbyte* std_ctype_do_toupper(std.ctype* _this, sbyte* _First, sbyte* _Last)
	{	// transform [_First, _Last) using _Ctype
		if (_First != _Last)
		{	// transform nonempty string
			_Ctypevec* _Ctype = (_Ctypevec*)((byte*)_this + 8);
			for (; _First != _Last; ++_First)
				*_First = ((sbyte)Module._Toupper((byte)(*_First), _Ctype));
		}
		return _First;
	}

	/// <summary>
	/// Narrow characters are used in both directions, so widen and narrow return the character
	/// unchanged.
	/// </summary>
	public static unsafe sbyte std_ctype_do_widen(std.ctype* _this, sbyte _Byte){
		return _Byte;
	}

	public static unsafe sbyte std_ctype_do_narrow(std.ctype* _this, sbyte _Ch, sbyte _Dflt){
		return _Ch;
	}

	/// <summary>
	/// The stream state bits live in the int at byte 8.
	/// </summary>
	public static unsafe int std_ios_base_rdstate(std.ios_base* _this){
		return *(int*)((byte*)_this + 8);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool good(std.ios_base* _this){
		return *(int*)((byte*)_this + 8) == 0;
	}

	/// <summary>
	/// True when either bit 0x2 or bit 0x4 is set; 0x4 is also the bit setstate and clear add when
	/// the stream has no buffer.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool std_ios_base_fail(std.ios_base* _this){
		return (*(int*)((byte*)_this + 8) & (0x2 | 0x4)) != 0;
	}

	/// <summary>
	/// Format flags are the int at byte 16; std_num_put__Ffmt and __Ifmt test bits of this value.
	/// </summary>
	public static unsafe int std_ios_base_flags(std.ios_base* _this){
		return *(int*)((byte*)_this + 16);
	}

	public static unsafe int std_ios_base_width(std.ios_base* _this){
		return *(int*)((byte*)_this + 24);
	}

	/// <summary>
	/// Stores the new width at byte 24 and returns the previous one so the caller can restore it.
	/// </summary>
	public static unsafe int std_ios_base_width(std.ios_base* _this, int _Newwidth)
	{	// set field width
		int _Oldwidth = *(int*)((byte*)_this + 24);
		*(int*)((byte*)_this + 24) = _Newwidth;
		return (_Oldwidth);
	}

	/// <summary>
	/// Writes '\n' (10) and then flushes; returning the stream lets calls chain.
	/// </summary>
	public static unsafe std.basic_ostream* std_endl(std.basic_ostream* _Ostr)
	{	// insert newline and flush stream
		std_basic_ostream_put(_Ostr, 10);	// output a newline
		std_basic_ostream_flush(_Ostr);	// flush the stream
		return (_Ostr);
	}

	/// <summary>
	/// Needs a current GL context, so it must run after glutCreateWindow. The projection has a
	/// 45-degree vertical view, aspect 1, and near and far planes at 1 and 100, so anything outside
	/// that depth range is clipped. The mode is left on modelview so later transforms go there.
	/// </summary>
	public static void init()
	{	// initialize the rendering state
		Module.glMatrixMode(GL_PROJECTION);	// switch to projection
		Module.glLoadIdentity();	// reset to identity
		gluPerspective(45.0, 1.0, 1.0, 100.0);	// set perspective
		glMatrixMode(GL_MODELVIEW);
		glClearColor(0.65f,0.75f,1.0f, 0.0f);

		glEnable(GL_DEPTH_TEST);
		glShadeModel(GL_SMOOTH);
	}

	/// <summary>
	/// Only the viewport follows the window; the projection from init keeps aspect 1.0 whatever the
	/// new size.
	/// </summary>
	public static void reshape(int width, int height){
		glViewport(0, 0, width, height);
	}

	/// <summary>
	/// Turns mouse drags into camera angles kept in shared static fields. A drag across the full
	/// width adds pi to phi, and one across the full height adds pi to theta; with width 600, dx =
	/// 60 adds about 0.314 radians. theta is clamped to plus or minus 1.3962634 radians (80
	/// degrees).
	/// </summary>
	public static void motion(int x, int y)
	{	// OpenGL interactive camera
		// While xprev is not positive the event only records the position, so the first move after
		// start-up does not jump; a pointer at x = 0 also counts as unset.
		if (xprev > 0)
		{	// update camera angles
			int dx = x - xprev;
			// width / 6 uses integer division; a move of a sixth of the window or more in either
			// axis is ignored as a jump.
			if (Math.Abs(dx) < width / 6)
			{
				int dy= y - yprev;
				if (Math.Abs(dy) < height / 6)
				{	// small move, convert to radians
					phi = dx / (double)width * 3.141592653 + phi;
					theta = dy / (double)height * 3.141592653 + theta;
					if (theta < -1.3962634013333333)
						theta = -1.3962634013333333;
					else if (1.3962634013333333 < theta)
						theta = 1.3962634013333333;
				}
			}
		}
		// Stored even when the move was ignored, so the next move is measured from here.
		xprev = x;	// store pointer position for next motion
		yprev = y;
		glutPostRedisplay();	// force a redisplay on return
	}

	/// <summary>
	/// Frees the heap buffer only when capacity is 16 or more, since below that the text is inline,
	/// then resets to the empty inline state.
	/// </summary>
	public static unsafe void std_basic_string_Tidy(std.basic_string* _this)
	{	// discard array
		if (16 <= *(uint*)((byte*)_this + 24))
			Module.delete(*(void**)((byte*)_this + 4));	// discard old array
		*(int*)((byte*)_this + 24) = 0x0000000f;
		*(int*)((byte*)_this + 20) = 0x00000000;
		*((sbyte*)_this + 4) = 0x00;
	}

	/// <summary>
	/// A zero _State does nothing; otherwise the bits are OR-ed into the state at byte 8, 0x4 is
	/// added when the buffer pointer at byte 40 is null, and _Except is passed through to
	/// ios_base_clear.
	/// </summary>
	public static unsafe void std_basic_ios_setstate(std.basic_ios* _this, int _State, [MarshalAs(UnmanagedType.U1)] bool _Except)
	{	// add _State to rdstate()
		if (_State != 0)
		{	// something to add, mark bad if no buffer
			int _Newstate = *(int*)((byte*)_this + 8) | _State;
			if (*(std.basic_streambuf**)((byte*)_this + 40) == null)
				_Newstate |= 0x4;
			ios_base_clear((std.ios_base*)_this, _Newstate, _Except);
		}
	}

	/// <summary>
	/// The stream buffer pointer is at byte 40; a null here is what setstate and clear test.
	/// </summary>
	public static unsafe std.basic_streambuf* std_basic_ios_rdbuf(std.basic_ios* _this)
	{	// return pointer to stream buffer
		return *(std.basic_streambuf**)((byte*)_this + 40);
	}

	/// <summary>
	/// The sentry's ok flag is the byte at offset 4.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool std_basic_istream_sentry_operator_bool(std.basic_istream.sentry* _this)
	{	// test if stream state okay
		return *((byte*)_this + 4) != 0;
	}

	/// <summary>
	/// Advances past the current character, then peeks; gives -1 if the advance hit end of input,
	/// otherwise whatever sgetc reports, which may itself be -1.
	/// </summary>
	public static unsafe int std_basic_streambuf_snextc(std.basic_streambuf* _this)
	{	// get next character
		int _Meta;
		if (-1 == std_basic_streambuf_sbumpc(_this))
			_Meta = -1;
		else
			_Meta = std_basic_streambuf_sgetc(_this);
		return _Meta;
	}

	/// <summary>
	/// Unlike setstate, this replaces the state rather than OR-ing into it, but it still forces 0x4
	/// when there is no buffer.
	/// </summary>
	public static unsafe void std_basic_ios_clear(std.basic_ios* _this, int _State, [MarshalAs(UnmanagedType.U1)] bool _Except)
	{	// set state, mark bad if no buffer
		int _Newstate;
		if (*(std.basic_streambuf**)((byte*)_this + 40) == null)
			_Newstate = _State | 0x4;
		else
			_Newstate = _State;
		ios_base_clear((std.ios_base*)_this, _Newstate, _Except);
	}

	/// <summary>
	/// The fill character is the byte at offset 48.
	/// </summary>
	public static unsafe sbyte std_basic_ios_fill(std.basic_ios* _this)
	{	// return fill character
		return *((sbyte*)_this + 48);
	}

	/// <summary>
	/// Locks the mutex at byte 4; every call must be matched by std_basic_streambuf__Unlock.
	/// </summary>
	public static unsafe void std_basic_streambuf__Lock(std.basic_streambuf* _this)
	{	// lock mutex
		_Mutex__Lock((std._Mutex*)((byte*)_this + 4));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool std_basic_ostream_sentry_operator_bool(std.basic_ostream.sentry* _this)
	{	// test if stream state okay
		return *((byte*)_this + 4) != 0;
	}

	/// <summary>
	/// Clears the failed flag at byte 0 and stores the buffer pointer at byte 4.
	/// </summary>
	public static unsafe std.ostreambuf_iterator* std_ostreambuf_iterator_ctor(std.ostreambuf_iterator* _this, std.basic_streambuf* _Sb)
	{	// construct from stream buffer pointer
		*(byte*)_this = 0;
		*(std.basic_streambuf**)((byte*)_this + 4) = _Sb;
		return _this;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool std_ostreambuf_iterator_failed(std.ostreambuf_iterator* _this)
	{	// return true if any stores failed
		return *(byte*)_this != 0;
	}

	/// <summary>
	/// A null buffer marks the iterator as already peeked (byte 4 = 1) with no buffer, so it
	/// compares as end-of-stream at once.
	/// </summary>
	public static unsafe std.istreambuf_iterator* std_istreambuf_iterator_ctor(std.istreambuf_iterator* _this, std.basic_streambuf* _Sb)
	{	// construct from stream buffer pointer
		*(std.basic_streambuf**)_this = _Sb;
		*((byte*)_this + 4) = (byte)(_Sb == null ? 1 : 0);
		return _this;
	}

	/// <summary>
	/// Leaves the string empty and inline, with capacity 15, length 0 and a terminator at byte 4.
	/// </summary>
	public static unsafe std.basic_string* std_basic_string_ctor(std.basic_string* _this)
	{	// construct empty string
		*(int*)((byte*)_this + 24) = 0x0000000f;
		*(int*)((byte*)_this + 20) = 0x00000000;
		*((sbyte*)_this + 4) = 0x00;
		return _this;
	}

	/// <summary>
	/// Builds _Count copies of _Ch through assign; (3, 'x') gives "xxx".
	/// </summary>
	public static unsafe std.basic_string* std_basic_string_ctor(std.basic_string* _this, uint _Count, sbyte _Ch)
	{	// construct string from _Count * _Ch
		*(int*)((byte*)_this + 24) = 0x0000000f;
		*(int*)((byte*)_this + 20) = 0x00000000;
		*((sbyte*)_this + 4) = 0x00;
		std_basic_string_assign(_this, _Count, _Ch);
		return (_this);
	}

	/// <summary>
	/// The tied output stream pointer is at byte 44 and may be null.
	/// </summary>
	public static unsafe std.basic_ostream* std_basic_ios_tie(std.basic_ios* _this)
	{	// return pointer to tied stream
		return *(std.basic_ostream**)((byte*)_this + 44);
	}

	public static unsafe void std_basic_streambuf__Unlock(std.basic_streambuf* _this)
	{	// unlock mutex
		_Mutex__Unlock((std._Mutex*)((byte*)_this + 4));
	}

	/// <summary>
	/// Writes a printf-style format into _Fmt, which needs room for 8 bytes: '%', '+', '#', '.',
	/// '*', qualifier, conversion and terminator. Bits 0x20 and 0x10 add '+' and '#', and the
	/// precision always comes from an argument through ".*". Among bits 0x3000, 0x2000 alone
	/// selects 'f', 0x1000 alone 'e', and anything else, both bits included, 'g'. Flags 0x2020 with
	/// _Spec 0 give "%+.*f".
	/// </summary>
	public static unsafe sbyte* std_num_put__Ffmt(std.num_put* _this, sbyte* _Fmt, sbyte _Spec, int _Flags)
	{	// generate sprintf format for floating-point
		*_Fmt = (sbyte)'%';
		sbyte* _Pf= _Fmt + 1;

		if ((_Flags & 0x0020) != 0)
		{	// add + flag
			*_Pf = (sbyte)'+';
			++_Pf;
		}
		if ((_Flags & 0x0010) != 0)
		{	// add # flag
			*_Pf = (sbyte)'#';
			++_Pf;
		}
		*_Pf = (sbyte)'.';	// add .*
		++_Pf;
		*_Pf = (sbyte)'*';
		++_Pf;
		
		if (_Spec != 0)
		{	// add 'L' qualifier
			*_Pf = _Spec;
			++_Pf;
		}

		int _Bits = _Flags & 0x3000;

		sbyte _Sspec;
		if (_Bits == 0x2000)
			_Sspec = (sbyte)'f';	// fixed notation
		else if (_Bits != 0x1000)
			_Sspec = (sbyte)'g';	// either notation
		else
			_Sspec = (sbyte)'e';	// scientific notation

		*_Pf = _Sspec;
		*(_Pf + 1) = 0;	// null terminator
		return (_Fmt);
	}

	/// <summary>
	/// _Spec is a qualifier character followed by a conversion character. The qualifier is copied
	/// unless it is 'L', which becomes "I64". Among bits 0x0E00, 0x0400 selects octal, 0x0800 hex
	/// (uppercase when bit 0x0004 is set), and anything else uses _Spec[1]. Flags 0x0804 with _Spec
	/// "ld" give "%lX". The output needs at most 8 bytes.
	/// </summary>
	public static unsafe sbyte* std_num_put__Ifmt(std.num_put* _this, sbyte* _Fmt, sbyte* _Spec, int _Flags)
	{	// generate sprintf format for integer
		*_Fmt= (sbyte)'%';	// construct new format
		sbyte* _Pf= _Fmt + 1;

		if ((_Flags & 0x0020) != 0)
		{	// add + flag
			*_Pf = (sbyte)'+';
			++_Pf;
		}
		if ((_Flags & 0x0008) != 0)
		{	// add # flag
			*_Pf = (sbyte)'#';
			++_Pf;
		}

		if (*_Spec != 'L')
		{	// copy qualifier
			*_Pf = *_Spec;
			++_Pf;
		}
		else
		{	// change L to I64
			*_Pf = (sbyte)'I';
			++_Pf;
			*_Pf = (sbyte)'6';
			++_Pf;
			*_Pf = (sbyte)'4';
			++_Pf;
		}

		int _Bits=_Flags & 0x0E00;
		sbyte _Sspec;
		if (_Bits == 0x0400)
			_Sspec = (sbyte)'o';	// octal notation
		else if (_Bits != 0x0800)
			_Sspec = _Spec[1];	// decimal notation
		else
			_Sspec = (_Flags & 0x0004) != 0 ? (sbyte)'X'	// 'X' upper case
				: (sbyte)'x';	// 'x' lower case
		*_Pf = _Sspec;
		*(_Pf + 1) = 0;	// null terminator
		return (_Fmt);
	}

	/// <summary>
	/// The decimal point and thousands separator are single bytes at offsets 12 and 13.
	/// </summary>
	public static unsafe sbyte std_numpunct_do_decimal_point(std.numpunct* _this)
	{	// return decimal point
		return *((sbyte*)_this + 12);
	}

	public static unsafe sbyte std_numpunct_do_thousands_sep(std.numpunct* _this)
	{	// return thousands separator
		return *((sbyte*)_this + 13);
	}

	/// <summary>
	/// Copies the zero-terminated grouping text pointed to at byte 8 into a fresh string in
	/// _Result; the facet keeps its own buffer.
	/// </summary>
	public static unsafe std.basic_string* std_numpunct_do_grouping(std.numpunct* _this, std.basic_string* _Result)
	{	// return grouping string
		std_basic_string_ctor(_Result, *(sbyte**)((byte*)_this + 8));
		return (_Result);
	}

	/// <summary>
	/// The false and true names come from the pointers at bytes 16 and 20, copied the same way.
	/// </summary>
	public static unsafe std.basic_string* std_numpunct_do_falsename(std.numpunct* _this, std.basic_string* _Result)
	{	// return name for false
		std_basic_string_ctor(_Result, *(sbyte**)((byte*)_this + 16));
		return (_Result);
	}

	public static unsafe std.basic_string* std_numpunct_do_truename(std.numpunct* _this, std.basic_string* _Result)
	{	// return name for true
		std_basic_string_ctor(_Result, *(sbyte**)((byte*)_this + 20));
		return (_Result);
	}

	/// <summary>
	/// The length comes from strlen, so _Ptr must be non-null and zero-terminated.
	/// </summary>
	public static unsafe std.basic_string* std_basic_string_ctor(std.basic_string* _this, sbyte* _Ptr)
	{	// construct from [_Ptr, <null>)
		*(int*)((byte*)_this + 24) = 0x0000000f;
		*(int*)((byte*)_this + 20) = 0x00000000;
		*((sbyte*)_this + 4) = 0x00;
		std_basic_string_assign(_this, _Ptr, Module.strlen(_Ptr));
		return _this;
	}

	/// <summary>
	/// Releases the grouping, false and true buffers with delete_array, matching the new_array used
	/// by _Maklocstr.
	/// </summary>
	public static unsafe void std_numpunct__Tidy(std.numpunct* _this)
	{	// free all storage
		Module.delete_array(*(void**)((byte*)_this + 8));
		Module.delete_array(*(void**)((byte*)_this + 16));
		Module.delete_array(*(void**)((byte*)_this + 20));
	}

	/// <summary>
	/// Consumes one character. If there is no buffer or the consume returned -1, the iterator
	/// becomes end-of-stream (null buffer, marked peeked); otherwise the peeked flag is cleared so
	/// the next read fetches a fresh character.
	/// </summary>
	public static unsafe void std_istreambuf_iterator__Inc(std.istreambuf_iterator* _this)
	{	// skip to next input element
		std.basic_streambuf* _Sb = *(std.basic_streambuf**)_this;
		if (_Sb != null && -1 != std_basic_streambuf_sbumpc(_Sb))
			*((byte*)_this + 4) = 0;
		else
		{	// end of stream
			*(std.basic_streambuf**)_this = null;
			*((byte*)_this + 4) = 1;
		}
	}

	/// <summary>
	/// Stores the current character at byte 5 and sets the peeked flag at byte 4. At end of stream
	/// the buffer pointer is nulled and the byte at 5 keeps its earlier value, which is what gets
	/// returned.
	/// </summary>
	public static unsafe sbyte std_istreambuf_iterator__Peek(std.istreambuf_iterator* _this)
	{	// peek at next input element
		std.basic_streambuf* _Sb = *(std.basic_streambuf**)_this;
		int _Meta;
		if (_Sb != null && -1 != (_Meta = std_basic_streambuf_sgetc(_Sb)))
			*((sbyte*)_this + 5) = (sbyte)_Meta;
		else
			*(std.basic_streambuf**)_this = null;	// end of stream
		*((byte*)_this + 4) = 1;
		return *((sbyte*)_this + 5);
	}

	/// <summary>
	/// Same build-if-empty pattern as std_ctype__Getcat, with a 16-byte num_put block.
	/// </summary>
	public static unsafe uint std_num_put__Getcat(std.locale.facet** _Ppf)
	{	// construct the facet if sought and return its category
		if (_Ppf != null && *_Ppf == null)
		{	// register a sought facet
			std.num_put* sf= (std.num_put*)Module.@new(16);
			bool _Constructed = false;

			std.num_put* _Ptr;
			try
			{
				if (sf != null)
				{
					_Ptr = std_num_put_ctor(sf, 0);
					_Constructed = true;
				}
				else
				{
					_Ptr = null;
					_Constructed = true;
				}
			}
			finally
			{
				if (!_Constructed)
					Module.delete(sf);
			}
			*_Ppf = (std.locale.facet*)_Ptr;
		}
		return 0x00000004;
	}

	/// <summary>
	/// Same pattern again, with a 16-byte num_get block.
	/// </summary>
	public static unsafe uint std_num_get__Getcat(std.locale.facet** _Ppf)
	{	// construct the facet if sought and return its category
		if (_Ppf != null && *_Ppf == null)
		{	// register a sought facet
			std.num_get* sf= (std.num_get*)Module.@new(16);

			bool _Constructed = false;

			std.num_get* _Ptr;
			try
			{
				if (sf != null)
				{
					_Ptr = std_num_get_ctor(sf, 0);
					_Constructed = true;
				}
				else
				{
					_Ptr = null;
					_Constructed = true;
				}
			}
			finally
			{
				if (!_Constructed)
					Module.delete(sf);
			}
			*_Ppf = (std.locale.facet*)_Ptr;
		}
		return 0x00000004;
	}

	/// <summary>
	/// Peeks any iterator not yet peeked so end-of-stream is known, then treats two iterators as
	/// equal when both or neither are at end; their position in the stream is not compared.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool std_istreambuf_iterator_equal(std.istreambuf_iterator* _this, std.istreambuf_iterator* _Right)
	{	// test for equal input iterators
		if (*((byte*)_this + 4) == 0)
			std_istreambuf_iterator__Peek(_this);
		if (*((byte*)_Right + 4) == 0)
			std_istreambuf_iterator__Peek(_Right);
		return *(std.basic_streambuf**)_this == null && *(std.basic_streambuf**)_Right == null
			|| *(std.basic_streambuf**)_this != null && *(std.basic_streambuf**)_Right != null;
	}

	/// <summary>
	/// Copies the string including its terminator into storage from new_array, which the caller
	/// must release with delete_array; "ab" allocates and copies 3 bytes.
	/// </summary>
	public static unsafe sbyte* _Maklocstr(sbyte* _Ptr, sbyte* _Elemtype, _Cvtvec* _Cvt)
	{	// copy a null-terminated string into new storage
		uint _Count= Module.strlen(_Ptr) + 1;
		sbyte* _Res= (sbyte*)Module.new_array(_Count);
		sbyte* _Ps2= _Res;
		for (uint _Ix= _Count; 0 < _Ix; --_Ix)
		{
			*_Ps2 = *_Ptr;
			++_Ps2;
			++_Ptr;
		}
		return _Res;
	}

	/// <summary>
	/// Reads the tank location at byte 32 and draws a white vertical line from 1.0 to 1.5 units
	/// above it.
	/// </summary>
	public static unsafe void Tank_draw(Tank* this_)
	{	// draw the aiming line and the gun power marker
		glColor3f(1.0f, 1.0f, 1.0f);

		glBegin(GL_LINES);
		Vector* location = (Vector*)((byte*)this_ + 32);
		glVertex3f((float)(*const_operator_index(location, 0)), (float)(*const_operator_index(location, 1) + 1.0), (float)(*const_operator_index(location, 2)));
		glVertex3f((float)(*const_operator_index(location, 0)), (float)(*const_operator_index(location, 1) + 1.5), (float)(*const_operator_index(location, 2)));
		glEnd();
		glPushMatrix();
		// Gun power is the int at byte 80.
		int gunPower = *(int*)((byte*)this_ + 80);
		// The marker rises 0.0111 units per power point above a base one unit over the tank; gun
		// power 45 puts it at 0.5 + 1.0 = 1.5, the top of the aiming line.
		glTranslatef((float)(*const_operator_index(location, 0)), (float)(gunPower * 0.011111111111111112 + *const_operator_index(location, 1) + 1.0), (float)(*const_operator_index(location, 2)));
		glutSolidSphere(0.05, 20, 20);
		glPopMatrix();
	}

	/// <summary>
	/// Tank location is at byte 32 and color at byte 8.
	/// </summary>
	public static unsafe void Tank_setLocation(Tank* this_, Vector* newloc)
	{
		Vector_operator_assign((Vector*)((byte*)this_ + 32), newloc);
	}

	public static unsafe void Tank_SetColor(Tank* this_, Vector* col)
	{
		Vector_operator_assign((Vector*)((byte*)this_ + 8), col);
	}

	/// <summary>
	/// Stores at byte 64 and wraps into [0, 2pi] by repeated subtraction or addition: 7.0 becomes
	/// about 0.7168 and -1.0 about 5.2832, while exactly 6.283185306 stays. The loop runs once per
	/// turn, so huge inputs take many passes.
	/// </summary>
	public static unsafe void Tank_SetTheta(Tank* this_, double _theta)
	{
		double* angle = (double*)((byte*)this_ + 64);
		*angle = _theta;
		if (*angle > 6.283185306)
		{
			do
				*angle -= 6.283185306;
			while (*angle > 6.283185306);
		}
		if (*angle < 0.0)
		{
			do
				*angle += 6.283185306;
			while (*angle < 0.0);
		}

	}

	/// <summary>
	/// Same wrapping as Tank_SetTheta, applied to the angle at byte 72.
	/// </summary>
	public static unsafe void Tank_SetPhi(Tank* this_, double _phi)
	{
		double* angle = (double*)((byte*)this_ + 72);
		*angle = _phi;
		if (*angle > 6.283185306)
		{
			do
				*angle -= 6.283185306;
			while (*angle > 6.283185306);
		}
		if (*angle < 0.0)
		{
			do
				*angle += 6.283185306;
			while (*angle < 0.0);
		}

	}

	/// <summary>
	/// Copies the location at byte 32 into locOutput.
	/// </summary>
	public static unsafe Vector* getTankLocation(Tank* this_, Vector* locOutput)
	{	// return result
		Vector_ctor(locOutput, (Vector*)((byte*)this_ + 32));
		return (locOutput);
	}

	/// <summary>
	/// getTheta and getPhi read the doubles at bytes 64 and 72.
	/// </summary>
	public static unsafe double getTheta(Tank* this_)
	{
		return *(double*)((byte*)this_ + 64);
	}

	public static unsafe double getPhi(Tank* this_)
	{
		return *(double*)((byte*)this_ + 72);
	}

	public static unsafe int Tank_getGunPower(Tank* this_)
	{
		return *(int*)((byte*)this_ + 80);
	}

	/// <summary>
	/// The alive flag is the byte at offset 56; zero means dead.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool isAlive(Tank* this_)
	{
		return *((byte*)this_ + 56) != 0;
	}

	/// <summary>
	/// Clears the alive flag; World_draw then skips Tank_drawTank for this tank.
	/// </summary>
	public static unsafe void Tank_KillTank(Tank* this_)
	{
		*((byte*)this_ + 56) = 0;
	}

	/// <summary>
	/// Wraps the value in place through the pointer with the same loops as the setters and returns
	/// the new value.
	/// </summary>
	public static unsafe double checkcircularType(Tank* this_, double* angle)
	{	// wrap angle into [0, 2 pi]
		if (*angle > 6.283185306)
		{
			do
				*angle -= 6.283185306;
			while (*angle > 6.283185306);
		}
		if (*angle < 0.0)
		{
			do
				*angle += 6.283185306;
			while (*angle < 0.0);
		}
		return (*angle);
	}

	/// <summary>
	/// Walks the Triangle pointer array that starts at byte 4 for rows * columns entries, the ints
	/// at bytes 31696 and 31700, and destroys and deletes each non-null one. The slots are left as
	/// they were, so this must run only once per terrain.
	/// </summary>
	public static unsafe void freeTerrain(Terrain* _this)
	{	// delete each allocated triangle
		Triangle** _Pnext= (Triangle**)((byte*)_this + 4);
		for (int _Idx = 0; _Idx < *(int*)((byte*)_this + 31696) * *(int*)((byte*)_this + 31700); ++_Idx, ++_Pnext)
		{
			Triangle* _Ptr= *_Pnext;
			if (_Ptr != null)
			{	// node was allocated, delete it
				Triangle_dtor(_Ptr);
				Module.delete(_Ptr);
			}
		}
	}

	/// <summary>
	/// The destructor always runs; bit 1 of _Ops decides whether the memory is also released with
	/// delete.
	/// </summary>
	public static unsafe void* Triangle_delete(Triangle* _this, uint _Ops)
	{	// destroy a triangle and maybe delete it
		Triangle_dtor(_this);
		if ((_Ops & 1) != 0)
			Module.delete(_this);
		return _this;
	}

	/// <summary>
	/// Returns the address of the pointer array inside the terrain, so writes through it change the
	/// terrain.
	/// </summary>
	public static unsafe Triangle** getpdata(Terrain* _this)
	{	// get pdata
		return (Triangle**)((byte*)_this + 4);
	}

	/// <summary>
	/// The height grid of doubles starts at byte 15496; the returned pointer aliases it.
	/// </summary>
	public static unsafe double* getgrid(Terrain* _this)
	{	// get grid
		return (double*)((byte*)_this + 15496);
	}

	public static unsafe int getbulletSize(Terrain* _this)
	{	// get bullet square size
		return *(int*)((byte*)_this + 31704);
	}

	/// <summary>
	/// min and max do not use _this; on a tie min returns b and max returns a, which is the same
	/// value.
	/// </summary>
	public static unsafe int min(Terrain* _this, int a, int b){
		return a < b ? a : b;
	}

	public static unsafe int max(Terrain* _this, int a, int b){
		return a < b ? b : a;
	}

	/// <summary>
	/// The color comes from byte 24 and the vertices are three consecutive 24-byte vectors starting
	/// at the pointer stored at byte 48. The triangle is drawn filled in its color, then again in
	/// white with front faces culled, and back-face culling is restored; culling only takes effect
	/// while GL_CULL_FACE is enabled.
	/// </summary>
	public static unsafe void drawTriangle(Triangle* this_)
	{
		Vector* color = (Vector*)((byte*)this_ + 24);
		Vector* first = *(Vector**)((byte*)this_ + 48);
		Vector* second = (Vector*)((byte*)first + 24);
		Vector* third = (Vector*)((byte*)first + 48);
		glColor3f((float)(*operator_index(color, 0)), (float)(*operator_index(color, 1)), (float)(*operator_index(color, 2)));
		glBegin(GL_TRIANGLES);
		glVertex3f((float)*operator_index(first, 0), (float)*operator_index(first, 1), (float)*operator_index(first, 2));
		glVertex3f((float)*operator_index(second, 0), (float)*operator_index(second, 1), (float)*operator_index(second, 2));
		glVertex3f((float)*operator_index(third, 0), (float)*operator_index(third, 1), (float)*operator_index(third, 2));
		glEnd();
		glCullFace(GL_FRONT);
		glColor3f(1.0f, 1.0f, 1.0f);
		glBegin(GL_TRIANGLES);
		glVertex3f((float)*operator_index(first, 0), (float)*operator_index(first, 1), (float)*operator_index(first, 2));
		glVertex3f((float)*operator_index(second, 0), (float)*operator_index(second, 1), (float)*operator_index(second, 2));
		glVertex3f((float)*operator_index(third, 0), (float)*operator_index(third, 1), (float)*operator_index(third, 2));
		glEnd();
		glCullFace(GL_BACK);
	}

	/// <summary>
	/// Texture coordinates are x and z times 1/15, so the texture repeats every 15 units.
	/// Brightness is height y times 0.125, so y = 8 gives 1.0 and y = 4 gives 0.5. Each
	/// glTexCoord2f and glColor3f precedes its glVertex3f because the vertex takes whatever state
	/// is current.
	/// </summary>
	public static unsafe void Triangle_drawTriangleTextureMapped(Triangle* this_)
	{
		glBegin(GL_TRIANGLES);
		Vector* first = *(Vector**)((byte*)this_ + 48);
		Vector* second = (Vector*)((byte*)first + 24);
		Vector* third = (Vector*)((byte*)first + 48);

		glTexCoord2f((float)(*operator_index(first, 0) * 0.06666666666666667), (float)(*operator_index(first, 2) * 0.06666666666666667));
		glColor3f((float)(*operator_index(first, 1) * 0.125), (float)(*operator_index(first, 1) * 0.125), (float)(*operator_index(first, 1) * 0.125));
		glVertex3f((float)*operator_index(first, 0), (float)*operator_index(first, 1), (float)*operator_index(first, 2));

		glTexCoord2f((float)(*operator_index(second, 0) * 0.06666666666666667), (float)(*operator_index(second, 2) * 0.06666666666666667));
		glColor3f((float)(*operator_index(second, 1) * 0.125), (float)(*operator_index(second, 1) * 0.125), (float)(*operator_index(second, 1) * 0.125));
		glVertex3f((float)*operator_index(second, 0), (float)*operator_index(second, 1), (float)*operator_index(second, 2));

		glTexCoord2f((float)(*operator_index(third, 0) * 0.06666666666666667), (float)(*operator_index(third, 2) * 0.06666666666666667));
		glColor3f((float)(*operator_index(third, 1) * 0.125), (float)(*operator_index(third, 1) * 0.125), (float)(*operator_index(third, 1) * 0.125));
		glVertex3f((float)*operator_index(third, 0), (float)*operator_index(third, 1), (float)*operator_index(third, 2));
		glEnd();
	}

	/// <summary>
	/// Vectors are three doubles, x, y and z, at offsets 0, 8 and 16.
	/// </summary>
	public static unsafe Vector* Vector_ctor(Vector* _this)
	{	// construct default vector
		*(double*)(_this) = 0.0;
		*((double*)_this + 1) = 0.0;
		*((double*)_this + 2) = 0.0;
		return (_this);
	}

	public static unsafe Vector* Vector_ctor(Vector* _this, double _x, double _y, double _z)
	{	// construct (_x, _y, _z) vector
		*(double*)(_this) = _x;
		*((double*)_this + 1) = _y;
		*((double*)_this + 2) = _z;
		return _this;
	}

	public static unsafe Vector* Vector_ctor(Vector* _this, Vector* v)
	{	// construct from another vector
		*(double*)(_this) = *(double*)(v);
		*((double*)_this + 1) = *((double*)v + 1);
		*((double*)_this + 2) = *((double*)v + 2);
		return _this;
	}

	public static unsafe void Vector_dtor(Vector* _this)
	{
	}

	/// <summary>
	/// Compares each component separately against 0.0001 rather than the distance between the
	/// points, so (0,0,0) equals (0.00009,0,0.00009). The test is not transitive.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool operator_eq(Vector* _this, Vector* src)
	{	// test for equality with epsilon support
		return Math.Abs(*(double*)(_this) - *((double*)src)) < 0.0001 && Math.Abs(*((double*)_this + 1) - *((double*)src + 1)) < 0.0001 && Math.Abs(*((double*)_this + 2) - *((double*)src + 2)) < 0.0001;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool operator_ne(Vector* _this, Vector* src)
	{	// test for inequality
		return !operator_eq(_this, src);
	}

	public static unsafe Vector* Vector_operator_assign(Vector* _this, Vector* src)
	{	// assign a vector
		*(double*)(_this) = *((double*)src);
		*((double*)_this + 1) = *((double*)src + 1);
		*((double*)_this + 2) = *((double*)src + 2);
		return _this;
	}

	/// <summary>
	/// All inputs are read before anything is written, so _Result may be the same object as _this
	/// or src.
	/// </summary>
	public static unsafe Vector* operator_add(Vector* _this, Vector* _Result, Vector* src)
	{	// add a vector
		double _z= *((double*)src + 2) + *((double*)_this + 2);
		double _y= *((double*)src + 1) + *((double*)_this + 1);
		*(double*)_Result = *(double*)src + *(double*)_this;
		*((double*)_Result + 1) = _y;
		*((double*)_Result + 2) = _z;
		return _Result;
	}

	/// <summary>
	/// Computes _this - src into _Result; like operator_add it reads before writing, so aliasing is
	/// allowed.
	/// </summary>
	public static unsafe Vector* operator_sub(Vector* _this, Vector* _Result, Vector* src)
	{	// subtract a vector
		double _z= *((double*)_this + 2) - *((double*)src + 2);
		double _y= *((double*)_this + 1) - *((double*)src + 1);
		*(double*)_Result = *(double*)_this - *(double*)src;
		*((double*)_Result + 1) = _y;
		*((double*)_Result + 2) = _z;
		return _Result;
	}

	/// <summary>
	/// Reads before writing, so _Result may be _this.
	/// </summary>
	public static unsafe Vector* negate(Vector* _this, Vector* _Result)
	{	// negate a vector
		double _z= -*((double*)_this + 2);
		double _y= -*((double*)_this + 1);
		*(double*)_Result = -*(double*)_this;
		*((double*)_Result + 1) = _y;
		*((double*)_Result + 2) = _z;
		return _Result;
	}

	/// <summary>
	/// Multiplies each component; scale 2 turns (1,2,3) into (2,4,6).
	/// </summary>
	public static unsafe Vector* scale(Vector* _this, Vector* _Result, double scale)
	{	// scale a vector
		double _z= *((double*)_this + 2) * scale;
		double _y= *((double*)_this + 1) * scale;
		*(double*)_Result = *(double*)_this * scale;
		*((double*)_Result + 1) = _y;
		*((double*)_Result + 2) = _z;
		return _Result;
	}

	/// <summary>
	/// Multiplies by the reciprocal instead of dividing each component, so scale 4 multiplies by
	/// 0.25; a scale of 0 gives infinity or NaN.
	/// </summary>
	public static unsafe Vector* inverse_scale(Vector* _this, Vector* _Result, double scale)
	{	// scale a vector by reciprocal
		double _recip= 1.0 / scale;
		double _z= *((double*)_this + 2) * _recip;
		double _y= *((double*)_this + 1) * _recip;
		*(double*)_Result = _recip * *(double*)_this;
		*((double*)_Result + 1) = _y;
		*((double*)_Result + 2) = _z;
		return _Result;
	}

	/// <summary>
	/// Updates _this in place and returns it so calls can chain.
	/// </summary>
	public static unsafe Vector* Vector_operator_add_assign(Vector* _this, Vector* src)
	{	// assign sum with another vector
		*(double*)(_this) = *((double*)src) + *(double*)(_this);
		*((double*)_this + 1) = *((double*)src + 1) + *((double*)_this + 1);
		*((double*)_this + 2) = *((double*)src + 2) + *((double*)_this + 2);
		return _this;
	}

	public static unsafe Vector* Vector_operator_sub_assign(Vector* _this, Vector* src)
	{	// assign difference with another vector
		*(double*)(_this) = *(double*)(_this) - *((double*)src);
		*((double*)_this + 1) = *((double*)_this + 1) - *((double*)src + 1);
		*((double*)_this + 2) = *((double*)_this + 2) - *((double*)src + 2);
		return _this;
	}

	/// <summary>
	/// Scales _this in place and returns it.
	/// </summary>
	public static unsafe Vector* operator_mul_assign(Vector* _this, double scale)
	{	// assign product with a scalar
		*(double*)(_this) = *(double*)(_this) * scale;
		*((double*)_this + 1) = *((double*)_this + 1) * scale;
		*((double*)_this + 2) = *((double*)_this + 2) * scale;
		return _this;
	}

	public static unsafe Vector* operator_div_assign(Vector* _this, double scale)
	{	// assign quotient with a scalar
		// Same reciprocal scaling as inverse_scale but in place; a scale of 0 fills the vector with
		// infinity or NaN.
		double _recip= 1.0 / scale;
		*(double*)(_this) = *(double*)(_this) * _recip;
		*((double*)_this + 1) = _recip * *((double*)_this + 1);
		*((double*)_this + 2) = _recip * *((double*)_this + 2);
		return (_this);
	}

	/// <summary>
	/// No bounds check; only 0, 1 and 2 address the vector's own components.
	/// </summary>
	public static unsafe double* operator_index(Vector* _this, int index){
		return (double*)_this + index;
	}

	public static unsafe double* const_operator_index(Vector* _this, int index){
		return (double*)_this + index;
	}

	/// <summary>
	/// Writes the unit vector into b and leaves _this unchanged; (3,0,4) has length 5 and gives
	/// (0.6,0,0.8). A zero vector gives NaN components.
	/// </summary>
	public static unsafe Vector* Vector_normalize(Vector* _this, Vector* b)
	{	// return result
		// normalize
		double _z= *((double*)_this + 2);
		double _y= *((double*)_this + 1);
		double _x= *(double*)_this;
		double _length= Math.Sqrt(_x * _x + _y * _y + _z * _z);
		double _recip= 1.0 / _length;
		double _nz= _recip * *((double*)_this + 2);
		double _ny= _recip * *((double*)_this + 1);
		*(double*)b = _recip * *(double*)_this;
		*((double*)b + 1) = _ny;
		*((double*)b + 2) = _nz;
		return (b);
	}

	/// <summary>
	/// Sums the products of matching components; (1,2,3)·(4,5,6) = 32.
	/// </summary>
	public static unsafe double dot_prod(Vector* _this, Vector* v)
	{	// dot product with another vector
		return *((double*)v + 2) * *((double*)_this + 2) + *((double*)v + 1) * *((double*)_this + 1) + *((double*)v) * *((double*)_this);
	}

	/// <summary>
	/// Euclidean length; (3,4,0) gives 5.
	/// </summary>
	public static unsafe double Vector_magnitude(Vector* _this)
	{	// return magnitude
		double _z= *((double*)_this + 2);
		double _y= *((double*)_this + 1);
		double _x= *(double*)_this;
		return Math.Sqrt(_x * _x + _y * _y + _z * _z);
	}

	/// <summary>
	/// Length of the component-wise difference; (0,0,0) and (1,2,2) are 3 apart.
	/// </summary>
	public static unsafe double Vector_distance(Vector* _this, Vector* v)
	{	// return mutual distance
		double _z= *((double*)_this + 2) - *((double*)v + 2);
		double _y= *((double*)_this + 1) - *((double*)v + 1);
		double _x= *(double*)_this - *((double*)v);
		return Math.Sqrt(_x * _x + _y * _y + _z * _z);
	}

	/// <summary>
	/// Uses v2.x / v1.x as the ratio and checks that v2's y and z equal v1's times it, then does
	/// the same from v2 to v3, all with exact ==. For (1,2,3), (2,4,6) and (3,6,9) the ratios are 2
	/// and 1.5 and both checks hold. Because the comparison is exact, rounding can make nearly
	/// proportional vectors fail.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool collinear(Vector* v1, Vector* v2, Vector* v3)
	{	// test whether v1, v2 and v3 are scalar multiples of each other
		double* p1 = (double*)v1;
		double* p2 = (double*)v2;
		double* p3 = (double*)v3;
		double _ratio12 = 1.0 / (p1[0] / p2[0]);
		bool _Collv12 = p2[1] == p1[1] * _ratio12 && p2[2] == p1[2] * _ratio12;
		double _ratio23 = 1.0 / (p2[0] / p3[0]);
		bool _Collv23 = p3[1] == p2[1] * _ratio23 && p3[2] == p2[2] * _ratio23;
		return _Collv12 && _Collv23;
	}

	/// <summary>
	/// Frees the triangles first; bit 1 of _Ops then decides whether the terrain block itself is
	/// deleted.
	/// </summary>
	public static unsafe void* Terrain_delete(Terrain* _this, uint _Ops)
	{	// destroy a terrain and maybe delete it
		freeTerrain(_this);
		if ((_Ops & 1) != 0)
			Module.delete(_this);
		return _this;
	}

	/// <summary>
	/// Same destroy-then-maybe-delete pattern for a bullet.
	/// </summary>
	public static unsafe void* Bullet_delete(Bullet* _this, uint _Ops)
	{	// destroy a bullet and maybe delete it
		Bullet_dtor(_this);
		if ((_Ops & 1) != 0)
			Module.delete(_this);
		return _this;
	}

	/// <summary>
	/// Draws the terrain at byte 48, then the bullet at byte 4 while the flag at byte 40 is set,
	/// then every living tank from the array pointed to at byte 12, with the count at byte 44 and
	/// an 88-byte stride (index 2 is at array + 176). The current tank, index at byte 36, gets its
	/// aim line and power marker even when dead. The final glutPostRedisplay requests another
	/// frame, so drawing repeats continuously.
	/// </summary>
	public static unsafe void World_draw(World* _this)
	{	// draw terrain, bullet and living tanks
		Terrain_draw(*(Terrain**)((byte*)_this + 48));
		if (*((byte*)_this + 40) != 0)
			drawBullet(*(Bullet**)((byte*)_this + 4));
		for (int _Idx = 0; _Idx < *(int*)((byte*)_this + 44); ++_Idx)
		{
			Tank* tank = (Tank*)(*(byte**)((byte*)_this + 12) + _Idx * 88);
			if (isAlive(tank))
				Tank_drawTank(tank);
		}
		Tank_draw((Tank*)(*(byte**)((byte*)_this + 12) + *(int*)((byte*)_this + 36) * 88));
		glutPostRedisplay();
	}

	/// <summary>
	/// Only one bullet can be in flight: while the flag at byte 40 is set, this does nothing.
	/// Launching sets both flag bytes 40 and 41.
	/// </summary>
	public static unsafe void World_fireBullet(World* _this)
	{	// fire the bullet
		if (*((byte*)_this + 40) == 0)
		{	// no bullet, launch one
			*(Bullet**)((byte*)_this + 4) = Tank_fireBullet((Tank*)(*(byte**)((byte*)_this + 12) + *(int*)((byte*)_this + 36) * 88));
			*((byte*)_this + 40) = 1;
			*((byte*)_this + 41) = 1;
		}
	}

	/// <summary>
	/// The angle steps are shared static fields; the dec variants pass their negation.
	/// </summary>
	public static unsafe void World_incTheta_const(World* _this)
	{	// traverse through differing theta
		Tank_changeTheta((Tank*)(*(byte**)((byte*)_this + 12) + *(int*)((byte*)_this + 36) * 88), thetaStep);
	}

	public static unsafe void World_decTheta_const(World* _this)
	{
		Tank_changeTheta((Tank*)(*(byte**)((byte*)_this + 12) + *(int*)((byte*)_this + 36) * 88), -thetaStep);
	}

	public static unsafe void World_incPhi_const(World* _this)
	{	// traverse through differing phi
		Tank_changePhi((Tank*)(*(byte**)((byte*)_this + 12) + *(int*)((byte*)_this + 36) * 88), phiStep);
	}

	public static unsafe void World_decPhi_const(World* _this)
	{
		Tank_changePhi((Tank*)(*(byte**)((byte*)_this + 12) + *(int*)((byte*)_this + 36) * 88), -phiStep);
	}

	/// <summary>
	/// Gun power changes go to the current tank, found by the same index-and-stride lookup.
	/// </summary>
	public static unsafe void World_incGunPower(World* _this)
	{	// increase gun power
		Tank_incGunPower((Tank*)(*(byte**)((byte*)_this + 12) + *(int*)((byte*)_this + 36) * 88));
	}

	public static unsafe void World_decGunPower(World* _this)
	{	// decrease gun power
		Tank_decGunPower((Tank*)(*(byte**)((byte*)_this + 12) + *(int*)((byte*)_this + 36) * 88));
	}

	/// <summary>
	/// A value that is not positive never beats a positive one; with (0.5, -1, 2) the result is
	/// 0.5, and callers get -1.0 only when none of the three is positive.
	/// </summary>
	public static double leastPositive(double d1, double d2, double d3)
	{	// return least positive number
		// Zero counts as not positive. When d1 and d2 are equal and positive the first test fails
		// and d2 is returned, which has the same value.
		if (d1 > 0.0 && (d1 < d2 || d2 <= 0.0) && (d1 < d3 || d3 <= 0.0))
			return (d1);
		if (d2 > 0.0 && (d2 < d3 || d3 <= 0.0))
			return (d2);
		if (d3 > 0.0)
			return (d3);
		return -1.0;
	}

	/// <summary>
	/// Keeps the integer part and counts the thirds in the fraction, rounding to the closest; for
	/// loc = 2.9 the fraction 0.9 gives three steps, so the result is 3 * 0.3333 + 2 = 3.0.
	/// </summary>
	public static unsafe double World_findClosestEdge(World* _this, double loc)
	{	// snap to a multiple of one third
		// The cast truncates toward zero, so negative inputs keep a negative fraction and skip the
		// loop, giving _i.
		double _i= (int)loc;
		double _diff= loc - _i;
		int _Steps= 0;
		// The 1/6 threshold is half a step, so fractions up to 0.1667 stay at zero steps. For 1.4
		// the fraction 0.4 takes one step and leaves 0.067, giving about 1.333; a fraction near 1
		// can take three steps and return _i + 1.
		if (0.16666666666666669 < _diff)
		{
			do
			{
				++_Steps;
				_diff -= 0.33333333333333337;
			}	while (0.16666666666666669 < _diff);
		}
		return _Steps * 0.33333333333333337 + _i;
	}

	/// <summary>
	/// Length comes from strlen, so _Ptr must be zero-terminated; this and the next overload both
	/// assign with that length.
	/// </summary>
	public static unsafe std.basic_string* std_basic_string_operator_assign(std.basic_string* _this, sbyte* _Ptr)
	{	// assign [_Ptr, <null>)
		return std_basic_string_assign(_this, _Ptr, Module.strlen(_Ptr));
	}

	public static unsafe std.basic_string* std_basic_string_assign(std.basic_string* _this, sbyte* _Ptr)
	{	// assign from [_Ptr, <null>)
		return std_basic_string_assign(_this, _Ptr, Module.strlen(_Ptr));
	}

	public static unsafe std.allocator* std_allocator_ctor(std.allocator* _this)
	{	// construct default allocator
		return _this;
	}

	/// <summary>
	/// Finds the buffer the same way as _Myptr, then returns true only for first &lt;= _Ptr &lt;
	/// first + length; the terminator position counts as outside.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool std_basic_string_inside(std.basic_string* _this, sbyte* _Ptr)
	{	// test if _Ptr points inside string
		uint _Siz= *(uint*)((byte*)_this + 24);
		sbyte* _Ofirst;
		if (16 <= _Siz)
			_Ofirst = *(sbyte**)((byte*)_this + 4);
		else
			_Ofirst = (sbyte*)((byte*)_this + 4);
		if (!(_Ptr < _Ofirst))
		{
			if (!(_Ofirst + *(int*)((byte*)_this + 20) <= _Ptr))
				return true;
		}
		return false;
	}

	/// <summary>
	/// Same buffer choice as the one-argument _Myptr, offset by _Off characters without checking it
	/// against the length.
	/// </summary>
	public static unsafe sbyte* std_basic_string__Myptr(std.basic_string* _this, uint _Off)
	{	// return pointer to mutable data array at offset
		sbyte* _Result;
		if (16 <= *(uint*)((byte*)_this + 24))
			_Result = *(sbyte**)((byte*)_this + 4);
		else
			_Result = (sbyte*)((byte*)_this + 4);
		return _Result + (int)_Off;
	}
}

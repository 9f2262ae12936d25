namespace Mellavia
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Text;

    using Sce.PlayStation.Core;
    using Sce.PlayStation.Core.Graphics;

    public abstract class libdef 
        : CPPCompatibleWithSTL
    {
        /*
         * constant
         */
        public const string IMAGE_FORMAT = ".png";
        public const string MODEL_FORMAT = ".mdx";
        public const string UV_FORMAT = ".mo";

        public const string DATA_ROOT = "/Application/";
        public const string MENU_DATA_PATH = "/Application/MenuData/";
        
        public const int LOGLEVEL_NOTHING      = 0;
        public const int LOGLEVEL_SPECIFY      = 1;
        public const int LOGLEVEL_ALMOST_NOTHING = 2;
        public const int LOGLEVEL_SOMETIME = 3;
        public const int LOGLEVEL_PER_FRAME = 4;
        public const int LOGLEVEL_VERY_FREQUENT = 5;
        public const int LogLevelToDisplay     = LOGLEVEL_SOMETIME;

        public const int CURRENT_VERSION = 1;
        public const int g_InitCoin = 2;
        public const int g_InitLot = 9000;

        public const int SCREEN_W = 480;
        public const int SCREEN_H = 272;

        public const float PI = 3.1415927f;
        public const float PI_MUL_2 = 6.2831855f;
        public const float PI_DIV_2 = 1.5707964f;
        public const float PI_DIV_4 = 0.7853982f;
        public const float INV_PI = 0.31830987f;
        public const float DEGTORAD = 0.017453292f;
        public const float RADTODEG = 57.29578f;

        public const int FPS = 30;
        public const float FPS_RATE = 0.5f;
        public const int FPS_ANIM = 60;
        public const int SECOND = 30;
        public const int MINUTE = 1800;
        public const int HOUR = 108000;
        public const float GRAVITY = 0.010888889f;
        public const float BPM = 0.00027777778f;

        public const int RAND_MAX = 32767;

        public const int PAD_BTN_SELECT = 512;
        public const int PAD_BTN_L3 = 16384;
        public const int PAD_BTN_R3 = 32768;
        public const int PAD_BTN_START = 256;
        public const int PAD_BTN_LU = 2;
        public const int PAD_BTN_LR = 4;
        public const int PAD_BTN_LD = 8;
        public const int PAD_BTN_LL = 1;
        public const int PAD_BTN_L1 = 1024;
        public const int PAD_BTN_R1 = 2048;
        public const int PAD_BTN_L2 = 4096;
        public const int PAD_BTN_R2 = 8192;
        public const int PAD_BTN_RU = 32;
        public const int PAD_BTN_RR = 64;
        public const int PAD_BTN_RD = 128;
        public const int PAD_BTN_RL = 16;
        public const int PAD_BTN_ALU = 65536;
        public const int PAD_BTN_ALR = 131072;
        public const int PAD_BTN_ALD = 262144;
        public const int PAD_BTN_ALL = 524288;
        public const int PAD_BTN_ARU = 1048576;
        public const int PAD_BTN_ARR = 2097152;
        public const int PAD_BTN_ARD = 4194304;
        public const int PAD_BTN_ARL = 8388608;
        public const int PAD_BTN_NUM = 24;

        public const int PAD_TRG_PUSH = 0;
        public const int PAD_TRG_HOLD = 1;
        public const int PAD_TRG_PULL = 3;
        public const int PAD_TRG_FREE = 2;
        public const int PAD_TRG_NUM = 4;

        public static string __FILE__ = "";
        public static string __LINE__ = "";

        private static System.Random random = new System.Random();

        public static void Log(int inLogLevel, string inFunctionName, params object[] args)
        {
			#if DEBUG
            if (inLogLevel <= LogLevelToDisplay) {
                printf("%s", "[");

                bool exist = true;
                try {
                    string the_class = new StackFrame(1).GetMethod().DeclaringType.Name;
                    printf("%s", the_class);
                } catch (Exception) {
                    exist = false;
                }

                if (exist)
                    printf("%s", "::");
                printf("%s", "][");
                printf("%s", inFunctionName);
                printf("%s:%s", "]", __LINE__);
                foreach (var o in args) {
                    printf("%s", o);
                    printf("%s", ' ');
                }
                printf("%s", "\n");
            }
			#endif // DEBUG
        }

        /*
         * system
         */
        public class FILE
        : System.IO.FileStream
        {
            public FILE (string path, System.IO.FileMode mode)
            : base(path, mode)
            {
                
            }
        }
        
        public static void assert(int condition) {
            if (condition == 0)
                Debug.Assert(condition != 0);
        }        
        
        public static void assert(bool condition) {
            if (!condition)
                Debug.Assert(condition);
        }

        public static SaveData g_pSaveData = new SaveData(); //!< 固有ゲームデータ
        public static Pad g_PadSystem = new Pad();
        public static Pad g_PadDisableInput = new Pad();
        public static Pad g_PadDummy = new Pad();
        public static Pad g_pPad = g_PadSystem;
        public static Pad g_Pad = g_pPad;
        public static touch g_Touch = new touch();
        
        /*
         * IO
         */
        public static void printf(string str)
        {
            System.Console.Write(str);
        }
        
        public static void printf(string str, params object[] objs)
        {
            printf(strformat(str, objs));
        }


        /// <summary>
        /// Usage:
        /// @code
        /// altstr("abcde", 1, 3, "fgh") => "afghe"
        /// @endcode
        /// </summary>
        public static string altstr(string inStr, int inStart, int inLength, string inRepStr)
        {
            return inStr.Substring(0, inStart) + inRepStr + inStr.Substring(inStart + inLength);
        }

        public static string strformat(string format, params object[] objs)
        {
            int sequence = 0;
            int p = -1;
            int lastp = 0;
            do {
                p = format.IndexOf('%', lastp);
                if (p != -1) {
                    p++;
                    switch (format[p]) {
                        case 'd':
                        case 'f':
                        case 's':
                            format = altstr(format, p - 1, 2, "{" + sequence + "}");
                            break;
                        case '0':
                            p += 2;
                            format = format.Substring(0,p-3) + "{"+sequence+":"+format[p].ToString().ToUpper()+format[p-1].ToString()+"}" + format.Substring(p+1);
                            break;
                        case '1':
                            p += 2;
                            format = format.Substring(0, p - 3) + "{"+sequence+":F" + format[p] + "}" + format.Substring(p + 2);
                            break;
                        case '2':
                        case '3':
                        case '4':
                        case '5':
                        case '6':
                        case '7':
                        case '8':
                        case '9':
                            p++;
                            format = format.Substring(0, p - 2) + "{"+sequence+":" + format[p].ToString().ToUpper() + "}" + format.Substring(p + 1);
                            break;
                        default:
                            throw new System.NotImplementedException();
                    }
                    sequence++;
                    lastp = p+1;
                }
            } while (p != -1 && p < format.Length);
            return string.Format(format, objs);
        }

        public static void sprintf(out string str, string format, params object[] objs)
        {
            str = strformat(format, objs);
        }

        static string tokTarget = null;

        public static string strtok(string inTarget, string inSeparater)
        {
            if (inTarget != null) {
                tokTarget = inTarget;
            } else if (tokTarget == null) {
                throw new InvalidOperationException();
            }

            int r = tokTarget.IndexOf(inSeparater);
            if (r == -1) {
                if (tokTarget.Length != 0) {
                    String save = tokTarget;
                    tokTarget = string.Empty;
                    return save;
                } else {
                    return null;
                }
            } else {
                var result = tokTarget.Substring(0, r).Replace(inSeparater, "\0");
                tokTarget = tokTarget.Substring(r + 1);
                return result;
            }
        }
        
        public static int strcmp(string a, string b)
        {
            return a.CompareTo(b);
        }
        
        public static void strcpy(ref string a, string b)
        {
            a = b;
        }
        
        public static void strcpy(ref CPPCompatible.CString a, string b)
        {
            a = b;
        }

        public static void strcat(ref string a, string b)
        {
            a = a + b;
        }

        public static bool strstr(string a, string b)
        {
            return a.IndexOf(b) == -1 ? false : true;
        }

        public static int strlen(string a)
        {
            return a.Length;
        }

        public static int atoi(string s)
        {
            int r;
            if (int.TryParse(s, out r))
                return r;
            else return 0;
        }

        public static float atof(string s)
        {
            float r;
            if (float.TryParse(s, out r))
                return r;
            else return 0;
        }

        public static void free<Class>(Class c) where Class:class 
        {
            c = null;
        }

        /*
         * math
         */

        // function
        public float Meter(int v)
        {
            return v;
        }
        
        public static float Meter(float v)
        {
            return v;
        }
        
        public static float Cm(int v)
        {
            return v * 0.01f;
        }

        public static float Cm(float v)
        {
            return v * 0.01f;
        }

        public static float Km(int v)
        {
            return v * 1000.0f;
        }

        public static float Km(float v)
        {
            return v * 1000.0f;
        }

        public static float Yard(int v)
        {
            return v * 0.9144f;
        }

        public static float Yard(float v)
        {
            return v * 0.9144f;
        }

        public static float MeterToYard(int v)
        {
            return v * 1.0936f;
        }

        public static float MeterToYard(float v)
        {
            return v * 1.0936f;
        }

        public static float Feet(int v)
        {
            return v * 0.3048f;
        }

        public static float Feet(float v)
        {
            return v * 0.3048f;
        }

        public static float MeterToFeet(int v)
        {
            return v * 3.28084f;
        }

        public static float MeterToFeet(float v)
        {
            return v * 3.28084f;
        }

        public static float SPH(int v) { return v * (1.0f / 108000.0f); }
        public static float SPH(float v) { return v * (1.0f / 108000.0f); }
        public static float SPM(int v) { return v * (1.0f / 1800.0f); }
        public static float SPM(float v) { return v * (1.0f / 1800.0f); }
        public static float SPS(int v) { return v * (1.0f / 30.0f); }
        public static float SPS(float v) { return v * (1.0f / 30.0f); }

        public static int MIN(int a, int b) { return a < b ? a : b; }
        public static float MIN(float a, float b) { return a < b ? a : b; }
        public static int MAX(int a, int b) { return a > b ? a : b; }
        public static float MAX(float a, float b) { return a > b ? a : b; }
        public static Type max<Type>(Type a, Type b) where Type:IComparable<Type> { return a.CompareTo(b)>0?a:b; }
        public static Type min<Type>(Type a, Type b) where Type:IComparable<Type> { return a.CompareTo(b)<0?a:b; }

        public static float CLAMPMIN(float a, float min) { return a < min ? min : a; }
        public static int CLAMPMIN(int a, int min) { return a < min ? min : a; }
        public static float CLAMPMAX(float a, float max) { return a > max ? max : a; }
        public static int CLAMPMAX(int a, int max) { return a > max ? max : a; }
        public static Type CLAMP<Type>(Type a, Type min, Type max) where Type:IComparable<Type> { return a.CompareTo(min) < 0 ? min : a.CompareTo(max)>0 ? max : a; }
        public static float log10f(float f) { return (float)System.Math.Log10(f); }
        public static float expf(float f) { return (float)System.Math.Exp(f); }
        public static float powf(float a, float b) { return (float)System.Math.Pow(a, b);}
        public static float RPOW(float n, float pow) { assert(pow>0.0f); return Sce.PlayStation.Core.FMath.Pow(n,pow); }
        public static float RPOWR(float n, float pow) { assert(pow>0.0f); return 1.0f - Sce.PlayStation.Core.FMath.Pow(1.0f - n,pow); }
        public static float RPOW2(float n,float pow1,float pow2)
        {
            assert(!(pow1==0.0f && pow2==0.0f));
            assert(pow1>0.0f);
            assert(pow2>=0.0f);
            return Sce.PlayStation.Core.FMath.Pow(Sce.PlayStation.Core.FMath.Pow(n,Sce.PlayStation.Core.FMath.Pow( 1.0f - n,pow2)),pow1);
        }
        public static int ABS(int a) { return System.Math.Abs(a); }
        public static sbyte ABS(sbyte a) { return System.Math.Abs(a); }
        public static float ABS(float a) { return System.Math.Abs(a); }
        public static double ABS(double a) { return System.Math.Abs(a); }
        public static short ABS(short a) { return System.Math.Abs(a); }
        public static int abs(int a) { return System.Math.Abs(a); } 

        public static int SGN(int a) { return a < 0 ? -1 : 1; }
        public static int SGN(sbyte a) { return a < 0 ? -1 : 1; }
        public static int SGN(float a) { return a < 0 ? -1 : 1; }
        public static int SGN(double a) { return a < 0 ? -1 : 1; }
        public static int SGN(short a) { return a < 0 ? -1 : 1; }

        public static float fmodf(float x, float y) { return x - (int)(x/y)*y; }
        public static float RoundRad(float ang) { return ((ang) > PI ? ((ang) - PI_MUL_2) : (ang) < -PI ? ((ang) + PI_MUL_2) : (ang)); }
        public static float RoundRad2(float ang) { return ((ang) > PI ? (fmodf((ang) + PI, PI_MUL_2) - PI) : (ang) < -PI ? (fmodf((ang) - PI, PI_MUL_2) + PI) : (ang)); }
        public static float RoundDeg(float ang) { return ((ang) > 180.0f ? ((ang) - 360.0f) : (ang) < -180.0f ? ((ang) + 360.0f) : (ang)); }
        public static float RoundDeg2(float ang) { return ((ang) > 180.0f ? (fmodf((ang) + 180.0f, 360.0f) - 180.0f) : (ang) < -180.0f ? (fmodf((ang) - 180.0f, 360.0f) + 180.0f) : (ang)); }
        public static float RANDF() { return (float)random.NextDouble(); }
        public static float RANDFR(float min,float max) { return min+(float)random.NextDouble()*(max-min); }
        public static uint rand() { return (uint)random.Next(); }
       
        public class Random {
            uint seed;

            public Random(uint inSeed =1)
            {
                SetSeed(inSeed);
            }
            public void SetSeed(uint inSeed)
            {
                seed = inSeed;
            }
            public uint GetSeed()
            {
                return seed;
            }
            public ushort GetI()
            {
                Next();
                return (ushort)((seed >> 16) & libdef.RAND_MAX);
            }
            public float GetF() { return GetI() * (1.0f / 32768.0f); }
            public float GetFR(float min, float max) { return min + (max - min) * GetF(); }
          
            
            void Next() { seed = seed * 214013 + 2531011; }
        };
        
 

        public static float INTERP(float a, float b, float r) { return a + ((b) - (a)) * (r); }
        public static int INTERP(int a, int b, int r) { return a + ((b) - (a)) * (r); }
        public static int ceil(float f) { return (int)System.Math.Ceiling(f); }
        public static float ceilf(float f) { return (float)System.Math.Ceiling(f); }
        
        public static float Sin2(float rad) { return Sce.PlayStation.Core.FMath.Sin(rad); }


        public static float Cos2(float rad) { return Sce.PlayStation.Core.FMath.Cos(rad); }


        public static Vector4 Cross(Vector4 v1, Vector4 v2) { Vector3 v = v1.Xyz.Cross(v2.Xyz); return new Vector4(v, v1.W); }


        public static float Dot(Vector4 v1, Vector4 v2) { return (v1.Xyz.Dot(v2.Xyz)); }

        public static Vector4 QuaternionNormalize(Vector4 qa) { return qa; }

        public static Vector4 QuaternionMultiply(Vector4 qa, Vector4 qb)
        {
            return new Vector4 {
				X = qb.W * qa.X + qb.X * qa.W + qb.Y * qa.Z - qb.Z * qa.Y,
				Y = qb.W * qa.Y + qb.Y * qa.W + qb.Z * qa.X - qb.X * qa.Z,
				Z = qb.W * qa.Z + qb.Z * qa.W + qb.X * qa.Y - qb.Y * qa.X,
				W = qb.W * qa.W - qb.X * qa.X - qb.Y * qa.Y - qb.Z * qa.Z
			};
        }

        public static Vector4 QuaternionFromVector(Vector4 vecf, Vector4 vecu)
        {
            var r = new Vector4();
            Vector4 vecf0 = new Vector4();
            Vector4 vecu0 = new Vector4();
            vecf0.X = vecf.X;
            vecf0.Y = -vecf.Y;
            vecf0.Z = vecf.Z;
            vecu0.X = vecu.X;
            vecu0.Y = -vecu.Y;
            vecu0.Z = vecu.Z;

            r = Cross(vecf0, vecu0);
            r.W = Dot(vecf0, vecu0);

            return r;
        }

        // 回転軸ベクトルとθによる四元数

        public static Vector4 QuaternionFromVector(Vector4 vec, float theta)
        {
            var r = new Vector4();
            Vector4 vecN = vec.Normalize();
            theta *= 0.5f;
            r = Sce.PlayStation.Core.FMath.Sin(theta) * vecN;
            r.W = Sce.PlayStation.Core.FMath.Cos(theta);
            return r;
        }

        // 四元数から回転軸ベクトルとθを求める．


        public static Vector4 VectorFromQuaternion(Vector4 q, out float theta)
        {
            var r = new Vector4();
            theta = Sce.PlayStation.Core.FMath.Acos(q.W) * 2.0f;
            r = q / Sce.PlayStation.Core.FMath.Sin(theta / 2);
            return r;
        }

        // オイラー角→四元数→回転

        public static Vector4 QuaternionFromAngle(Vector4 angle)
        {
            var r = new Vector4();
            var a = angle * -0.5f;
            var sinx = Sce.PlayStation.Core.FMath.Sin(a.Y);
            var cosx = Sce.PlayStation.Core.FMath.Cos(a.Y);
            var siny = Sce.PlayStation.Core.FMath.Sin(a.Z);
            var cosy = Sce.PlayStation.Core.FMath.Cos(a.Z);
            var sinz = Sce.PlayStation.Core.FMath.Sin(a.X);
            var cosz = Sce.PlayStation.Core.FMath.Cos(a.X);
            r.X = sinz * cosx * cosy - cosz * sinx * siny;
            r.Y = cosz * sinx * cosy + sinz * cosx * siny;
            r.Z = cosz * cosx * siny - sinz * sinx * cosy;
            r.W = cosz * cosx * cosy + sinz * sinx * siny;
            return r;
        }

        // 四元数→回転行列

        public static Sce.PlayStation.Core.Matrix4 MatrixFromQuaternion(Vector4 q)
        {
            var r = new Matrix4();
            var n = q.X * q.X + q.Y * q.Y + q.Z * q.Z + q.W * q.W;
            var s = (n > 0.0f) ? (2.0f / n) : 0;
            var xs = q.X * s;
            var ys = q.Y * s;
            var zs = q.Z * s;
            var wx = q.W * xs;
            var wy = q.W * ys;
            var wz = q.W * zs;
            var xx = q.X * xs;
            var xy = q.X * ys;
            var xz = q.X * zs;
            var yy = q.Y * ys;
            var yz = q.Y * zs;
            var zz = q.Z * zs;
            r.M11 = 1 - (yy + zz);
            r.M12 = xy - wz;
            r.M13 = xz + wy;
            r.M21 = xy + wz;
            r.M22 = 1 - (xx + zz);
            r.M23 = yz - wx;
            r.M31 = xz - wy;
            r.M32 = yz + wx;
            r.M33 = 1 - (xx + yy);
            r.M34 = r.M24 = r.M14 = r.M43 = r.M42 = r.M41 = 0.0f;
            r.M44 = 1.0f;
            r.ColumnX = r.ColumnX.Normalize();
            r.ColumnZ = Cross(r.ColumnX, r.ColumnY).Normalize();
            r.ColumnY = Cross(r.ColumnZ, r.ColumnX);
            return r;
        }

        // 回転行列→4要素クォータニオン

        public static Vector4 QuaternionFromMatrix(Matrix4 mat)
        {
            var r = new Vector4();
            float s;
            var tr = mat.M11 + mat.M22 + mat.M33;
            if (tr >= 0) {
                s = Sce.PlayStation.Core.FMath.Sqrt(tr + 1);
                r.W = s * 0.5f;
                s = 0.5f / s;
                r.X = (mat.M32 - mat.M23) * s;
                r.Y = (mat.M13 - mat.M31) * s;
                r.Z = (mat.M21 - mat.M12) * s;
            }
            else {
                var max = MAX(MAX(mat.M11, mat.M22), mat.M33);
                if (max == mat.M11) {
                    s = Sce.PlayStation.Core.FMath.Sqrt(mat.M11 - (mat.M22 + mat.M33) + 1);
                    r.X = s * 0.5f;
                    s = 0.5f / s;
                    r.Y = (mat.M12 + mat.M21) * s;
                    r.Z = (mat.M31 + mat.M13) * s;
                    r.W = (mat.M32 - mat.M23) * s;
                }
                else if (max == mat.M22) {
                    s = Sce.PlayStation.Core.FMath.Sqrt(mat.M22 - (mat.M33 + mat.M11) + 1);
                    r.Y = s * 0.5f;
                    s = 0.5f / s;
                    r.Z = (mat.M23 + mat.M32) * s;
                    r.X = (mat.M12 + mat.M21) * s;
                    r.W = (mat.M13 - mat.M31) * s;
                }
                else {
                    s = Sce.PlayStation.Core.FMath.Sqrt(mat.M33 - (mat.M11 + mat.M22) + 1);
                    r.Z = s * 0.5f;
                    s = 0.5f / s;
                    r.X = (mat.M31 + mat.M13) * s;
                    r.Y = (mat.M23 + mat.M32) * s;
                    r.W = (mat.M21 - mat.M12) * s;
                }
            }
            return r;
        }

        // 球面線形補間


        public static Vector4 QuaternionInterpolate(Vector4 qa, Vector4 qb, float alpha)
        {
            Vector4 qm;
            var cosom = qa.X * qb.X + qa.Y * qb.Y + qa.Z * qb.Z + qa.W * qb.W;
            if (cosom < 0.0f) {
                qa = -qa;
                cosom = -cosom;
            }
            if (ABS(cosom) >= 1.0f) {
                qm = qb;
                return qm;
            }
            {
                var omega = Sce.PlayStation.Core.FMath.Acos(cosom);
                var sinom = Sce.PlayStation.Core.FMath.Sin(omega);
                if (sinom == 0.0f) {
                    qm = qb;
                    return qm;
                }
                var scale0 = Sce.PlayStation.Core.FMath.Sin(omega * (1.0f - alpha)) / sinom;
                var scale1 = Sce.PlayStation.Core.FMath.Sin(omega * alpha) / sinom;
                qm = scale0 * qa + scale1 * qb;
                return qm;
            }
        }

        public float ColorHToV(float h, float cmin, float cmax)
        {
            h = h - (int)h;
            if (h < 1.0f / 6.0f) return cmin + (cmax - cmin) * h / (1.0f / 6.0f);
            if (h < 1.0f / 2.0f) return cmax;
            if (h < 2.0f / 3.0f) return cmin + (cmax - cmin) * (2.0f / 3.0f - h) / (1.0f / 6.0f);
            return cmin;
        }

        // 0xRRGGBBAA 形式


        public uint RGBA(byte r, byte g, byte b, byte a)
        {
            return ((uint)r << 24) | ((uint)g << 16) | ((uint)b << 8) | a;
        }

        public Rgba ColorHslToRgb(float hue, float satur, float light)
        {
            float min, max;
            var h = hue;
            var s = satur;
            var l = light;
            s = CLAMP(s, 0.0f, 1.0f);
            l = (l + 1.0f) * 0.5f; /* 値域を 0~1 に変換 */
            l = CLAMP(l, 0.0f, 1.0f);
            if (l <= 0.5f) {
                min = l * (1.0f - s);
                max = 2.0f * l - min;
            }
            else {
                max = l * (1.0f - s) + s;
                min = 2.0f * l - max;
            }
            return new Rgba {
				R = (byte)(ColorHToV(h + 1.0f / 3.0f, min, max) * 128.0f),
				G = (byte)(ColorHToV(h, min, max) * 128.0f),
				B = (byte)(ColorHToV(h + 2.0f / 3.0f, min, max) * 128.0f),
				A = 128
			};
        }
        
        public interface ITASK_ZERO_WORK
        {
            void TASK_ZERO_WORK();
        }
        
        public interface IZERO_STRUCT
        {
            void ZERO_STRUCT();
        }
        
        
        
        /// <summary>
        /// struct のデストラクタ的役割
        /// o は有効である必要がある
        /// </summary>
        public static void ZERO_STRUCT(libdef.IZERO_STRUCT o)
        {
            o.ZERO_STRUCT();
        }
        
        public static void RELEASE<Type>(ref Type t) where Type:class
        {
            if (t != null) {
                if (t is System.IDisposable) {
                    (t as System.IDisposable).Dispose();
                }
            }
            t = null;
        }

        public static void RELEASEARRAY<Type>(ref Type t) where Type:class
        {
            t = null;
        }

        public static void FREE<Type>(ref Type t) where Type:class
        {
            t = null;
        }
        
        public static int BULK_OF(System.Array a) {
            return a.Length;
        }

        public static void random_shuffle(int[] a) {
            Array.Sort(RandomKeys(a.Length), a);
        }
        private static int[] RandomKeys(int n) {
            var keys = new int[n];
            for (int i = 0; i < n; i++)
                keys[i] = random.Next();
            return keys;
        }
        class RandomCompare : System.Collections.IComparer {
            public int Compare(object x, object y)
            {
                return (int)(rand() % 3) - 1;
            }
        }

        public static void random_shuffle(int[] a, int inLength)
        {
            Array.Sort(RandomKeys(a.Length), a, 0, inLength);
        }

        public static string LoadFile(string inFileName, out int outSize)
        {
          return LoadFile(inFileName, out outSize, System.Text.Encoding.ASCII);
        }
        
        public static string LoadFile(string inFileName,out int outSize, System.Text.Encoding Encoding)
        {
            var r=System.IO.File.ReadAllText(inFileName, Encoding);
          outSize = r.Length;
          return r;
        }
        
        public static byte[] LoadFile(string inFileName)
        {
          return System.IO.File.ReadAllBytes(inFileName);
        }
  
    }
}

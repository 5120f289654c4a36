/*
 * Builds the text of a robot program one line at a time. A BasScript holds a list of strings that
 * starts with the program name and "SUB main"; each command method formats one statement, indents
 * it by two spaces per nesting level and appends it. The Motion, Logical, Structure, Socket,
 * Modbus and Vision properties each return a new nested helper that keeps only a reference to the
 * parent, so all helpers write into the same list and share its indent and block counters. Opening
 * statements (IF, WHILE, SELECT) raise the indent after writing, and closing ones lower it before
 * writing, so callers must pair them in order for the layout to come out right. A rejected
 * argument returns a StatusCode with code -255 and a message before any state changes; ToString
 * joins the list with newlines.
 */
using System.Collections.Generic;
using Lanvilia.IR.Types;
using static System.FormattableString;

namespace Lanvilia.IR.BasScript
{
    /// <summary>
    /// Owns the output list and the nesting state. The nested command classes below reach into its
    /// private fields through their _basScript reference, so every helper obtained from one
    /// instance edits the same script.
    /// </summary>
    public class BasScript : IBasScript
    {
        /// <summary>
        /// Written once by the constructor as the first output line, and read again by LABEL to
        /// qualify label names as "name::LABELn".
        /// </summary>
        private string name;
        /// <summary>
        /// The script in output order, one statement per entry, with indentation already included.
        /// CALL inserts at index 0; every other method appends to the end.
        /// </summary>
        public List<string> content;

        /// <summary>
        /// Open-block counters. IF, WHILE and SELECT increment them, and END_IF, END_WHILE and
        /// END_SWITCH decrement them. There is no bounds check, so extra closing calls drive a
        /// counter below zero.
        /// </summary>
        private int flagIf;
        private int flagSwitch;
        private int flagWhile;
        /// <summary>
        /// Current nesting depth. Each emitted line gets indent * 2 leading spaces, so depth 1
        /// gives 2 spaces and depth 3 gives 6. Block openers and closers are the only methods that
        /// change it.
        /// </summary>
        private int indent;

        /// <summary>
        /// 运动指令
        /// </summary>
        public IBasScript.IBasMotion Motion
        {
            get
            {
                // A new wrapper is created on every access. The wrapper holds only the parent
                // reference, so keeping one or fetching the property again gives the same
                // behaviour. The five properties below work the same way.
                return new BasMotion(this);
            }
        }
        /// <summary>
        /// 逻辑指令
        /// </summary>
        public IBasScript.IBasLogical Logical
        {
            get
            {
                // Exposes the IF/ELIF/ELSE, WHILE, SELECT, skip-condition, label and jump
                // commands, which are the ones that change indent and the block counters.
                return new BasLogical(this);
            }
        }
        /// <summary>
        /// 结构指令
        /// </summary>
        public IBasScript.IBasStructure Structure
        {
            get
            {
                // Exposes waits, pause/abort, program calls and the LOAD/UNLOAD/EXEC family. Of
                // these, only CALL writes anywhere other than the end of the list.
                return new BasStructure(this);
            }
        }
        /// <summary>
        /// Socket 通信
        /// </summary>
        public IBasScript.IBasSocket Socket
        {
            get
            {
                // Exposes socket open/close/connect/send/receive commands. None of them check or
                // track socket state.
                return new BasSocket(this);
            }
        }
        /// <summary>
        /// Modbus TCP 通信
        /// </summary>
        public IBasScript.IBasModbus Modbus
        {
            get
            {
                // Exposes Modbus register read and write commands. They are formatted as plain
                // positional arguments without any validation.
                return new BasModbus(this);
            }
        }
        /// <summary>
        /// 视觉指令
        /// </summary>
        public IBasScript.IBasVision Vision
        {
            get
            {
                // Exposes the vision commands, which embed a vision program name in quotes.
                return new BasVision(this);
            }
        }

        /// <summary>
        /// BasScript 构造方法
        /// </summary>
        /// <param name="name">程序名</param>
        public BasScript(string name)
        {
            // Stored for LABEL, which builds qualified label names from it.
            this.name = name;
            #region Program structure
            // The program name and "SUB main" are written without indentation. Everything emitted
            // later starts at depth 1, so it reads as the body of main.
            content = new List<string>()
            {
                name,
                "SUB main"
            };
            #endregion
            flagIf = 0;
            flagSwitch = 0;
            flagWhile = 0;
            // Starting at 1 rather than 0 is what makes the first body line come out as "  MOVEJ
            // ..." under "SUB main".
            indent = 1;
        }

        /// <summary>
        /// 赋值
        /// </summary>
        /// <param name="param1">AssignType1</param>
        /// <param name="index">数据索引</param>
        /// <param name="param2">AssignType2</param>
        /// <param name="value">数值</param>
        /// <param name="optIndex">opt索引</param>
        /// <param name="optValue">opt数值</param>
        /// <returns></returns>
        public StatusCode AssignValue(AssignType param1, int index, AssignType param2, int value, int optIndex = 0, int optValue = 0)
        {
            // Builds "ASSIGN <target> = <source>", where each side is either a plain indexed
            // register "TYPE[n]" or a PR element "PR[n].m".
            string prefix;
            // A PR element target needs an element index above zero; zero or a negative value
            // rejects the call before anything is written. For example, index 3 with optIndex 2
            // gives the target "PR[3].2".
            if (param1 == AssignType.PR_ELEMENT)
            {
                if (optIndex <= 0)
                    return new StatusCode(-255, $"{param1} 需要 opt_index > 0");
                prefix = $"PR[{index}].{optIndex}";
            }
            else
            {
                // Any other assign type uses its enum name with the index in brackets. For
                // example, a type named R with index 5 gives "R[5]".
                prefix = $"{param1}[{index}]";
            }
            string cmd;
            // On the source side, optValue is not range-checked, so the default 0 produces
            // "PR[value].0". For example, param2 PR_ELEMENT, value 4 and optValue 1 give "... =
            // PR[4].1".
            if (param2 == AssignType.PR_ELEMENT)
            {
                cmd = $"ASSIGN {prefix} = PR[{value}].{optValue}";
            }
            else
            {
                cmd = $"ASSIGN {prefix} = {param2}[{value}]";
            }
            // Indentation is applied after the text is complete. At depth 1 this prefixes two
            // spaces.
            cmd = new string(' ', indent * 2) + cmd;

            // This is reached only when no rejection occurred, so a failed call leaves content
            // unchanged.
            content.Add(cmd);
            return StatusCode.OK;
        }

        /// <summary>
        /// 赋值
        /// </summary>
        /// <param name="param">AssignType</param>
        /// <param name="index">数据索引</param>
        /// <param name="value">数值</param>
        /// <returns></returns>
        public StatusCode AssignValue(AssignType param, int index, object value)
        {
            // Chooses the literal form from the runtime type of value: an IOStatus prints its enum
            // name, and int, double and string print their ToString text. Strings are written
            // without quotes. Any other boxed type, such as float, long or bool, is rejected with
            // -255.
            string cmd;
            if (value is IOStatus status)
                cmd = $"ASSIGN {param}[{index}] = {status}";
            else if (value is double @double)
                cmd = $"ASSIGN {param}[{index}] = {@double}";
            else if (value is int @int)
                cmd = $"ASSIGN {param}[{index}] = {@int}";
            else if (value is string str)
                cmd = $"ASSIGN {param}[{index}] = {str}";
            else
                return new StatusCode(-255, $"{param} 不支持");
            // Same indentation step as every other emitter: two spaces per current nesting level.
            cmd = new string(' ', indent * 2) + cmd;

            content.Add(cmd);
            return StatusCode.OK;
        }

        /// <summary>
        /// 参数
        /// </summary>
        /// <param name="type">ParamType</param>
        /// <param name="valueType">ValuesType</param>
        /// <param name="value">数值</param>
        /// <returns></returns>
        public StatusCode SetParam(ParamType type, ValuesType valueType, double value)
        {
            // Only R and VALUE are accepted. With R, the double is printed inside the brackets as
            // an index, so value 3 gives "ASSIGN <type> = R[3]"; with VALUE it is the literal
            // right-hand side.
            string cmd;
            switch (valueType)
            {
                case ValuesType.R:
                    cmd = $"ASSIGN {type} = {valueType}[{value}]";
                    break;
                case ValuesType.VALUE:
                    cmd = $"ASSIGN {type} = {value}";
                    break;
                default:
                    // Any other ValuesType member returns -255 before the line is built, so
                    // nothing is appended.
                    return new StatusCode(-255, $"{valueType} 不支持");
            }
            cmd = new string(' ', indent * 2) + cmd;

            content.Add(cmd);
            return StatusCode.OK;
        }

        /// <summary>
        /// ToString
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Joins with "\n" and adds no trailing newline. The list is left unchanged, so
            // ToString can be called between edits to inspect the script so far.
            return string.Join("\n", content);
        }

        #region Enumeration type
        /// <summary>
        /// Maps each comparison enum to its script spelling, for example NE to "&lt;&gt;". IF,
        /// ELSE_IF, WHILE, SKIP_CONDITION and WAIT look it up first thing, so an operator value not
        /// listed here throws KeyNotFoundException before any validation.
        /// </summary>
        static readonly Dictionary<BooleanOperator, string> booleanOperatorMap = new Dictionary<BooleanOperator, string>()
        {
            {BooleanOperator.AND, "AND"},
            {BooleanOperator.OR, "OR"},
            {BooleanOperator.EQ, "="},
            {BooleanOperator.NE, "<>"},
            {BooleanOperator.GT, ">"},
            {BooleanOperator.GE, ">="},
            {BooleanOperator.LT, "<"},
            {BooleanOperator.LE, "<="},
        };
        #endregion

        /// <summary>
        /// 运动指令
        /// </summary>
        public class BasMotion : IBasScript.IBasMotion
        {
            /// <summary>
            /// BasScript 实例
            /// </summary>
            readonly private BasScript _basScript;

            /// <summary>
            /// BasMotion 构造方法
            /// </summary>
            /// <param name="basScript">BasScript 实例</param>
            public BasMotion(BasScript basScript)
            {
                // Keeps only the parent reference. Every command below writes straight into the
                // parent's list at the parent's current indent.
                _basScript = basScript;
            }

            /// <summary>
            /// 关节运动
            /// </summary>
            /// <param name="poseType">MovePoseType</param>
            /// <param name="poseIndex">位姿索引</param>
            /// <param name="speedType">SpeedType</param>
            /// <param name="speedValue">速度值</param>
            /// <param name="smoothType">SmoothType</param>
            /// <param name="smoothDistance">平滑距离</param>
            /// <param name="extraParam">附加数值</param>
            /// <returns></returns>
            public StatusCode MoveJoint(MovePoseType poseType, int poseIndex, SpeedType speedType, double speedValue, SmoothType smoothType, double smoothDistance = 0, ExtraParam extraParam = null)
            {
                // The line is assembled as "MOVEJ <pose>[i] <speed> <smoothing>[extras]". For
                // example, poseIndex 1, speed 50 and FINE give "MOVEJ <pose>[1] 50 FINE".
                string cmd = $"MOVEJ {poseType}[{poseIndex}] ";

                // With MR the speed names a register rather than a value. The double is truncated
                // by the int cast (7.9 becomes MR[7]), and no range check applies.
                if (speedType == SpeedType.MR)
                {
                    cmd += $"MR[{(int)speedValue}] ";
                }
                else
                {
                    // A direct joint speed must lie in 0–100 inclusive; 100.5 is rejected and 100
                    // is accepted. Invariant keeps the decimal point as '.', so 12.5 prints as
                    // "12.5" under any culture.
                    if (speedValue < 0 || speedValue > 100)
                        return new StatusCode(-255, "速度必须在 0 到 100 之间！");
                    cmd += Invariant($"{speedValue} ");
                }

                // FINE writes only the keyword, with no trailing space, and ignores smoothDistance
                // entirely.
                if (smoothType == SmoothType.FINE)
                {
                    cmd += $"{smoothType}";
                }
                else
                {
                    // Any other smoothing type writes "<type> <distance>", and the distance must
                    // lie in 0–1000 inclusive.
                    if (smoothDistance < 0 || smoothDistance > 1000)
                        return new StatusCode(-255, "平滑距离必须在 0 到 1000 之间！");
                    cmd += Invariant($"{smoothType} {smoothDistance}");
                }
                // Every ExtraParam clause begins with "; ", so the extras attach directly after
                // the smoothing text, for example "FINE; ACC 80". The ExtraParam is only read
                // here, so the same instance can be passed to several moves.
                if (extraParam != null)
                {
                    cmd += extraParam.content;
                }
                // All checks have already returned, so a rejected move never leaves a partial line
                // behind.
                cmd = new string(' ', _basScript.indent * 2) + cmd;

                _basScript.content.Add(cmd);
                return StatusCode.OK;
            }

            /// <summary>
            /// 线性运动
            /// </summary>
            /// <param name="poseType">MovePoseType</param>
            /// <param name="poseIndex">位姿索引</param>
            /// <param name="speedType">SpeedType</param>
            /// <param name="speedValue">速度值</param>
            /// <param name="smoothType">SmoothType</param>
            /// <param name="smoothDistance">平滑距离</param>
            /// <param name="extraParam">附加数值</param>
            /// <returns></returns>
            public StatusCode MoveLine(MovePoseType poseType, int poseIndex, SpeedType speedType, double speedValue, SmoothType smoothType, double smoothDistance = 0, ExtraParam extraParam = null)
            {
                // Same layout and checks as MoveJoint, except a direct speed may go up to 5000
                // instead of 100.
                string cmd = $"MOVEL {poseType}[{poseIndex}] ";

                if (speedType == SpeedType.MR)
                {
                    cmd += $"MR[{(int)speedValue}] ";
                }
                else
                {
                    // The range 0–5000 inclusive applies only when speedType is not MR.
                    if (speedValue < 0 || speedValue > 5000)
                        return new StatusCode(-255, "速度必须在 0 到 5000 之间！");
                    cmd += Invariant($"{speedValue} ");
                }

                if (smoothType == SmoothType.FINE)
                {
                    cmd += $"{smoothType}";
                }
                else
                {
                    if (smoothDistance < 0 || smoothDistance > 1000)
                        return new StatusCode(-255, "平滑距离必须在 0 到 1000 之间！");
                    cmd += Invariant($"{smoothType} {smoothDistance}");
                }
                if (extraParam != null)
                {
                    cmd += extraParam.content;
                }
                cmd = new string(' ', _basScript.indent * 2) + cmd;

                _basScript.content.Add(cmd);
                return StatusCode.OK;
            }

            /// <summary>
            /// 圆弧运动
            /// </summary>
            /// <param name="poseType1">MovePoseType1</param>
            /// <param name="poseIndex1">位姿索引1</param>
            /// <param name="poseType2">MovePoseType2</param>
            /// <param name="poseIndex2">位姿索引2</param>
            /// <param name="speedType">SpeedType</param>
            /// <param name="speedValue">速度值</param>
            /// <param name="smoothType">SmoothType</param>
            /// <param name="smoothDistance">平滑距离</param>
            /// <param name="extraParam">附加数值</param>
            /// <returns></returns>
            public StatusCode MoveCircle(MovePoseType poseType1, int poseIndex1, MovePoseType poseType2, int poseIndex2, SpeedType speedType, double speedValue, SmoothType smoothType, double smoothDistance = 0, ExtraParam extraParam = null)
            {
                // Writes two pose references in the order given, then speed, smoothing and extras,
                // using the same rules as MoveLine.
                string cmd = $"MOVEC {poseType1}[{poseIndex1}] {poseType2}[{poseIndex2}] ";

                if (speedType == SpeedType.MR)
                {
                    cmd += $"MR[{(int)speedValue}] ";
                }
                else
                {
                    // Same 0–5000 speed range as MoveLine; an MR speed register skips this check.
                    if (speedValue < 0 || speedValue > 5000)
                        return new StatusCode(-255, "速度必须在 0 到 5000 之间！");
                    cmd += Invariant($"{speedValue} ");
                }

                if (smoothType == SmoothType.FINE)
                {
                    cmd += $"{smoothType}";
                }
                else
                {
                    if (smoothDistance < 0 || smoothDistance > 1000)
                        return new StatusCode(-255, "平滑距离必须在 0 到 1000 之间！");
                    cmd += Invariant($"{smoothType} {smoothDistance}");
                }
                if (extraParam != null)
                {
                    cmd += extraParam.content;
                }
                cmd = new string(' ', _basScript.indent * 2) + cmd;

                _basScript.content.Add(cmd);
                return StatusCode.OK;
            }

            /// <summary>
            /// 门型弧运动
            /// </summary>
            /// <param name="poseType">MovePoseType</param>
            /// <param name="poseIndex">位姿索引</param>
            /// <param name="speedValue">速度值</param>
            /// <param name="speedRatio">速度比率</param>
            /// <param name="limZType">SpeedType</param>
            /// <param name="limZValue">速度值</param>
            /// <param name="smoothType">SmoothType</param>
            /// <param name="smoothDistance">平滑距离</param>
            /// <param name="extraParam">附加数值</param>
            /// <returns></returns>
            public StatusCode Jump(MovePoseType poseType, int poseIndex, double speedValue, double speedRatio, SpeedType limZType, double limZValue, SmoothType smoothType, double smoothDistance = 0, ExtraParam extraParam = null)
            {
                // Writes "JUMP <pose>[i] <speed> <ratio> LIMZ <z> <smoothing> [extras]".
                // speedValue itself is not range-checked; only the ratio is.
                string cmd = $"JUMP {poseType}[{poseIndex}] ";

                // The ratio must lie in 0–100 inclusive and is checked before LIMZ and smoothing.
                if (speedRatio < 0 || speedRatio > 100)
                {
                    return new StatusCode(-255, "速度比率必须在 0 到 100 之间！");
                }
                cmd += Invariant($"{speedValue} {speedRatio} ");

                // With MR, LIMZ refers to a register index truncated to int; otherwise the literal
                // height is written with invariant formatting. The SpeedType enum is reused here
                // only to choose between the two forms.
                if (limZType == SpeedType.MR)
                {
                    cmd += $"LIMZ MR[{(int)limZValue}] ";
                }
                else
                {
                    cmd += Invariant($"LIMZ {limZValue} ");
                }

                // Unlike the MOVE commands, a space follows the smoothing text, so extras appear
                // as "FINE ; ACC 80".
                if (smoothType == SmoothType.FINE)
                {
                    cmd += $"{smoothType} ";
                }
                else
                {
                    if (smoothDistance < 0 || smoothDistance > 1000)
                    {
                        return new StatusCode(-255, "平滑距离必须在 0 到 1000 之间！");
                    }
                    cmd += Invariant($"{smoothType} {smoothDistance} ");
                }

                if (extraParam != null)
                {
                    cmd += extraParam.content;
                }
                cmd = new string(' ', _basScript.indent * 2) + cmd;

                _basScript.content.Add(cmd);
                return StatusCode.OK;
            }

            /// <summary>
            /// 门型弧运动-3 个点
            /// </summary>
            /// <param name="poseType">MovePoseType</param>
            /// <param name="poseIndex">位姿索引(三个)</param>
            /// <param name="speedValue">速度值</param>
            /// <param name="speedRatio">速度比率</param>
            /// <param name="smoothType">SmoothType</param>
            /// <param name="smoothDistance">平滑距离</param>
            /// <param name="extraParam">附加数值</param>
            /// <returns></returns>
            public StatusCode Jump3(MovePoseType poseType, List<int> poseIndex, double speedValue, double speedRatio, SmoothType smoothType, double smoothDistance = 0, ExtraParam extraParam = null)
            {
                // The checks run in a fixed order: element count, then ratio, then distance. The
                // smoothing distance is checked even when smoothType is FINE, so FINE with
                // distance 2000 is rejected. A null list throws on the Count access.
                if (poseIndex.Count != 3)
                {
                    return new StatusCode(-255, "pose_index must have 3 elements!");
                }
                else if (speedRatio < 0 || speedRatio > 100)
                {
                    return new StatusCode(-255, "Speed must be 0 to 100!");
                }
                else if (smoothDistance < 0 || smoothDistance > 1000)
                {
                    return new StatusCode(-255, "Smooth distance must be 0 to 1000!");
                }
                else
                {
                    // All three points share one pose type. For example, indices [1,2,3], speed
                    // 100 and ratio 50 give "JUMP3 <pose>[1] <pose>[2] <pose>[3] 100 50 ".
                    string cmd = Invariant($"JUMP3 {poseType}[{poseIndex[0]}] {poseType}[{poseIndex[1]}] {poseType}[{poseIndex[2]}] {speedValue} {speedRatio} ");

                    // FINE writes only the keyword followed by a space; other smoothing types add
                    // the distance that was already validated above.
                    if (smoothType == SmoothType.FINE)
                    {
                        cmd += $"{smoothType} ";
                    }
                    else
                    {
                        cmd += Invariant($"{smoothType} {smoothDistance} ");
                    }

                    if (extraParam != null)
                    {
                        cmd += extraParam.content;
                    }
                    cmd = new string(' ', _basScript.indent * 2) + cmd;

                    _basScript.content.Add(cmd);
                    return StatusCode.OK;
                }
            }

            /// <summary>
            /// 门型弧运动-3 个点
            /// </summary>
            /// <param name="poseType">MovePoseType</param>
            /// <param name="poseIndex">位姿索引(三个)</param>
            /// <param name="speedValue">速度值</param>
            /// <param name="smoothType">SmoothType</param>
            /// <param name="smoothDistance">平滑距离</param>
            /// <param name="extraParam">附加数值</param>
            /// <returns></returns>
            public StatusCode Jump3CP(MovePoseType poseType, List<int> poseIndex, double speedValue, SmoothType smoothType, double smoothDistance = 0, ExtraParam extraParam = null)
            {
                // Like Jump3 but without a speed ratio. The count check comes first, and the
                // distance is checked regardless of smoothType.
                if (poseIndex.Count != 3)
                {
                    return new StatusCode(-255, "pose_index must have 3 elements!");
                }
                else if (smoothDistance < 0 || smoothDistance > 1000)
                {
                    return new StatusCode(-255, "Smooth distance must be 0 to 1000!");
                }
                else
                {
                    // For example, indices [4,5,6] with speed 200 give "JUMP3CP <pose>[4]
                    // <pose>[5] <pose>[6] 200 ".
                    string cmd = Invariant($"JUMP3CP {poseType}[{poseIndex[0]}] {poseType}[{poseIndex[1]}] {poseType}[{poseIndex[2]}] {speedValue} ");

                    if (smoothType == SmoothType.FINE)
                    {
                        cmd += $"{smoothType} ";
                    }
                    else
                    {
                        cmd += Invariant($"{smoothType} {smoothDistance} ");
                    }

                    if (extraParam != null)
                    {
                        cmd += extraParam.content;
                    }
                    cmd = new string(' ', _basScript.indent * 2) + cmd;

                    _basScript.content.Add(cmd);
                    return StatusCode.OK;
                }
            }
        }

        /// <summary>
        /// 附加数值
        /// </summary>
        public class ExtraParam
        {
            /// <summary>
            /// Accumulated suffix text for one motion command. Each method appends one clause
            /// beginning with "; ", and clauses come out in call order, for example "; ACC 80;
            /// RTCP".
            /// </summary>
            public string content;

            /// <summary>
            /// ExtraParam 构造方法
            /// </summary>
            public ExtraParam()
            {
                // Starting empty means a fresh ExtraParam adds nothing to the line it is passed
                // to.
                content = "";
            }

            /// <summary>
            /// 加速度
            /// </summary>
            /// <param name="value">加速度值,1 到 120, 默认 100</param>
            public void Acceleration(double value)
            {
                // An out-of-range value is replaced with 100 rather than rejected. Both 150 and
                // 0.5 produce "; ACC 100", while 80 produces "; ACC 80".
                if (value < 1 || value > 120)
                    value = 100;
                content += Invariant($"; ACC {value}");
            }

            /// <summary>
            /// Adds the bare "; RTCP" flag clause, with no argument.
            /// </summary>
            public void RTCP()
            {
                content += $"; RTCP";
            }

            /// <summary>
            /// 偏移坐标
            /// </summary>
            /// <param name="index">PR 寄存器索引</param>
            public void Offset(int index)
            {
                // For example, index 2 appends "; FRAME_OFFSET PR[2]".
                content += $"; FRAME_OFFSET PR[{index}]";
            }

            /// <summary>
            /// 程序调用
            /// </summary>
            /// <param name="second">周期秒</param>
            /// <param name="type">ExecType</param>
            /// <param name="name">名称</param>
            public void TB(int second, ExecType type, string name)
            {
                // For example, second 2 with name "sub" appends "; TB 2 RUN \"sub\"". The name is
                // placed inside double quotes as given.
                content += $"; TB {second} RUN \"{name}\"";
            }

            /// <summary>
            /// 赋值
            /// </summary>
            /// <param name="second">周期秒</param>
            /// <param name="type">ExecType</param>
            /// <param name="index">Index索引</param>
            /// <param name="status">IOStatus</param>
            public void TB(int second, ExecType type, int index, IOStatus status)
            {
                // For example, second 1, index 3 and a status appends "; TB 1 ASSIGN <type>[3] =
                // <status>", using the enum names of type and status.
                content += $"; TB {second} ASSIGN {type}[{index}] = {status}";
            }

            /// <summary>
            /// 转至标签
            /// </summary>
            /// <param name="index">标签索引</param>
            public void SKIP(int index)
            {
                // Uses the unqualified "LABELn" form, the same one GOTO writes, which pairs with
                // the line LABEL emits as "name::LABELn".
                content += $"; SKIP GOTO LABEL{index}";
            }

            /// <summary>
            /// 接近/离开动作
            /// </summary>
            /// <param name="departureDist">离开距离</param>
            /// <param name="approachingDist">接近距离</param>
            public void Approach(double departureDist, double approachingDist)
            {
                // Departure distance comes first and approach distance second, both with invariant
                // number formatting.
                content += Invariant($"; ARCH {departureDist} {approachingDist}");
            }
        }

        /// <summary>
        /// 逻辑指令
        /// </summary>
        public class BasLogical : IBasScript.IBasLogical
        {
            /// <summary>
            /// BasScript 实例
            /// </summary>
            readonly private BasScript _basScript;

            /// <summary>
            /// BasLogical 构造方法
            /// </summary>
            /// <param name="basScript">BasScript 实例</param>
            public BasLogical(BasScript basScript)
            {
                // Stores the parent reference. The block commands below change its indent and
                // counters directly.
                _basScript = basScript;
            }

            /// <summary>
            /// if 条件
            /// </summary>
            /// <param name="param1">RegisterType</param>
            /// <param name="index">索引</param>
            /// <param name="param2">ValuesType</param>
            /// <param name="value">数值</param>
            /// <param name="operatorType">BooleanOperator</param>
            /// <returns></returns>
            public StatusCode IF(object param1, int index, object param2, object value, BooleanOperator operatorType = BooleanOperator.EQ)
            {
                // Emits "IF <param1>[index] <op> <right side>". The right side depends on the
                // runtime type of param2: an OtherType gives a literal, while a RegisterType or
                // IOType gives another indexed register.
                string cmd;
                // The operator is resolved before anything else, so an unmapped operator throws
                // even when the other arguments would be rejected.
                string op = booleanOperatorMap[operatorType];

                if (param2 is OtherType otherType)
                {
                    switch (otherType)
                    {
                        case OtherType.VALUE:
                            // VALUE accepts only boxed int or double; a float or long is refused.
                            // For example, R-type param1, index 2, GT and 10 give "IF R[2] > 10".
                            if (value is int IValue || value is double DValue)
                            {
                                cmd = $"IF {param1}[{index}] {op} {value}";
                                break;
                            }
                            else
                                return new StatusCode(-255, "参数value必须为数值");
                        case OtherType.STRING:
                            if (value is string SValue)
                            {
                                // STRING wraps the text in double quotes.
                                cmd = $"IF {param1}[{index}] {op} \"{value}\"";
                                break;
                            }
                            else
                                return new StatusCode(-255, "参数value必须为字符串");
                        case OtherType.IO_STATUS:
                            if (value is IOStatus io)
                            {
                                // The IOStatus is printed by its enum name, with no quotes.
                                cmd = $"IF {param1}[{index}] {op} {value}";
                                break;
                            }
                            else
                                return new StatusCode(-255, "参数value必须为 IOStatus.ON 或者 IOStatus.OFF");
                        default:
                            return new StatusCode(-255, $"{param2} 不支持");
                    }
                }
                else if (param2 is RegisterType || param2 is IOType)
                {
                    // Compares against another register, so value must be a boxed int index. For
                    // example, param2 of some register type with value 7 gives "... = <type>[7]".
                    if (value is int)
                        cmd = $"IF {param1}[{index}] {op} {param2}[{value}]";
                    else
                        return new StatusCode(-255, "参数value必须为整数");
                }
                else
                    return new StatusCode(-255, $"{param2} 不支持");

                // The IF line is written at the current depth, and then the depth rises so the
                // body nests one level deeper. END_IF must follow to restore it. A rejected call
                // returns above, so it never unbalances the counters.
                _basScript.flagIf++;
                cmd = new string(' ', _basScript.indent * 2) + cmd;
                _basScript.indent++;

                _basScript.content.Add(cmd);
                return StatusCode.OK;
            }

            /// <summary>
            /// else if 条件
            /// </summary>
            /// <param name="param1">RegisterType</param>
            /// <param name="index">索引</param>
            /// <param name="param2">ValuesType</param>
            /// <param name="value">数值</param>
            /// <param name="operatorType">BooleanOperator</param>
            /// <returns></returns>
            public StatusCode ELSE_IF(object param1, int index, object param2, object value, BooleanOperator operatorType = BooleanOperator.EQ)
            {
                string cmd;
                // Argument rules match IF exactly; only the keyword ELIF and the indentation
                // handling differ.
                string op = booleanOperatorMap[operatorType];

                if (param2 is OtherType otherType)
                {
                    switch (otherType)
                    {
                        case OtherType.VALUE:
                            if (value is int IValue || value is double DValue)
                            {
                                cmd = $"ELIF {param1}[{index}] {op} {value}";
                                break;
                            }
                            else
                                return new StatusCode(-255, "参数value必须为数值");
                        case OtherType.STRING:
                            if (value is string SValue)
                            {
                                cmd = $"ELIF {param1}[{index}] {op} \"{value}\"";
                                break;
                            }
                            else
                                return new StatusCode(-255, "参数value必须为字符串");
                        case OtherType.IO_STATUS:
                            if (value is IOStatus io)
                            {
                                cmd = $"ELIF {param1}[{index}] {op} {value}";
                                break;
                            }
                            else
                                return new StatusCode(-255, "参数value必须为 IOStatus.ON 或者 IOStatus.OFF");
                        default:
                            return new StatusCode(-255, $"{param2} 不支持");
                    }
                }
                else if (param2 is RegisterType || param2 is IOType)
                {
                    if (value is int)
                        cmd = $"ELIF {param1}[{index}] {op} {param2}[{value}]";
                    else
                        return new StatusCode(-255, "参数value必须为整数");
                }
                else
                    return new StatusCode(-255, $"{param2} 不支持");

                // Writes the ELIF one level shallower, at the IF's own depth, and then restores
                // the depth, so the net indent is unchanged. For example, IF at depth 1 leaves
                // depth 2, ELIF prints with 2 spaces, and its body continues with 4.
                _basScript.indent--;
                cmd = new string(' ', _basScript.indent * 2) + cmd;
                _basScript.indent++;

                _basScript.content.Add(cmd);
                return StatusCode.OK;
            }

            /// <summary>
            /// else 条件
            /// </summary>
            /// <returns></returns>
            public StatusCode ELSE()
            {
                // ELSE uses the same one-level-out placement as ELIF and leaves flagIf and the
                // depth as they were.
                string cmd = $"ELSE";
                _basScript.indent--;
                cmd = new string(' ', _basScript.indent * 2) + cmd;
                _basScript.indent++;

                _basScript.content.Add(cmd);
                return StatusCode.OK;
            }

            /// <summary>
            /// endif 结束 if 语句
            /// </summary>
            /// <returns></returns>
            public StatusCode END_IF()
            {
                // The counter and the depth both drop before formatting, so ENDIF lines up with
                // its IF.
                string cmd = $"ENDIF";
                _basScript.flagIf--;
                _basScript.indent--;
                cmd = new string(' ', _basScript.indent * 2) + cmd;

                _basScript.content.Add(cmd);
                return StatusCode.OK;
            }

            /// <summary>
            /// while 条件
            /// </summary>
            /// <param name="param1">RegisterType</param>
            /// <param name="index">索引</param>
            /// <param name="param2">ValuesType</param>
            /// <param name="value">数值</param>
            /// <param name="operatorType">BooleanOperator</param>
            /// <returns></returns>
            public StatusCode WHILE(object param1, int index, object param2, object value, BooleanOperator operatorType = BooleanOperator.EQ)
            {
                // Same argument handling as IF. It opens a loop block that raises the depth and
                // must be closed by END_WHILE.
                string cmd;
                string op = booleanOperatorMap[operatorType];

                if (param2 is OtherType otherType)
                {
                    switch (otherType)
                    {
                        case OtherType.VALUE:
                            if (value is int IValue || value is double DValue)
                            {
                                cmd = $"WHILE {param1}[{index}] {op} {value}";
                                break;
                            }
                            else
                                return new StatusCode(-255, "参数value必须为数值");
                        case OtherType.STRING:
                            if (value is string SValue)
                            {
                                cmd = $"WHILE {param1}[{index}] {op} \"{value}\"";
                                break;
                            }
                            else
                                return new StatusCode(-255, "参数value必须为字符串");
                        case OtherType.IO_STATUS:
                            if (value is IOStatus io)
                            {
                                cmd = $"WHILE {param1}[{index}] {op} {value}";
                                break;
                            }
                            else
                                return new StatusCode(-255, "参数value必须为 IOStatus.ON 或者 IOStatus.OFF");
                        default:
                            return new StatusCode(-255, $"{param2} 不支持");
                    }
                }
                else if (param2 is RegisterType || param2 is IOType)
                {
                    if (value is int)
                        cmd = $"WHILE {param1}[{index}] {op} {param2}[{value}]";
                    else
                        return new StatusCode(-255, "参数value必须为整数");
                }
                else
                    return new StatusCode(-255, $"{param2} 不支持");

                // The WHILE line is written at the current depth, and the loop body then nests one
                // level deeper.
                _basScript.flagWhile++;
                cmd = new string(' ', _basScript.indent * 2) + cmd;
                _basScript.indent++;

                _basScript.content.Add(cmd);
                return StatusCode.OK;
            }

            /// <summary>
            /// wend 结束 while 语句
            /// </summary>
            /// <returns></returns>
            public StatusCode END_WHILE()
            {
                // WEND is written at the loop's own depth because the depth is lowered first.
                string cmd = $"WEND";
                _basScript.flagWhile--;
                _basScript.indent--;
                cmd = new string(' ', _basScript.indent * 2) + cmd;

                _basScript.content.Add(cmd);
                return StatusCode.OK;
            }

            /// <summary>
            /// select 条件
            /// </summary>
            /// <param name="param">RegisterType 或 IOType</param>
            /// <param name="index">索引</param>
            /// <returns></returns>
            public StatusCode SWITCH(object param, int index)
            {
                // SELECT accepts only a register or IO type to switch on; an OtherType, or any
                // other object, is rejected.
                if (!(param is RegisterType || param is IOType))
                    return new StatusCode(-255, $"{param} 不支持");

                string cmd = $"SELECT {param}[{index}]";
                _basScript.flagSwitch++;
                cmd = new string(' ', _basScript.indent * 2) + cmd;
                // The depth is raised once for the whole SELECT. CASE and DEFAULT never change it,
                // so each label and the statements under it share the same depth.
                _basScript.indent++;

                _basScript.content.Add(cmd);
                return StatusCode.OK;
            }

            /// <summary>
            /// case 判断
            /// </summary>
            /// <param name="param">RegisterType,IOType 或 OtherType</param>
            /// <param name="value">数值</param>
            /// <returns></returns>
            public StatusCode CASE(object param, object value)
            {
                string cmd;
                // In the register form, value is the register index, for example "CASE <type>[3]".
                if (param is RegisterType || param is IOType)
                {
                    if (value is int)
                        cmd = $"CASE {param}[{value}]";
                    else
                        return new StatusCode(-255, "参数 value 必须为整数");
                }
                else if (param is OtherType otherType)
                {
                    switch (otherType)
                    {
                        case OtherType.VALUE:
                            // Numeric cases accept int or double. There is no IO_STATUS branch
                            // here, so that OtherType member falls to the rejection below.
                            if (value is int || value is double)
                            {
                                cmd = $"CASE {value}";
                                break;
                            }
                            else
                                return new StatusCode(-255, "参数 value 必须为数值");
                        case OtherType.STRING:
                            if (value is string SValue)
                            {
                                // A string case is quoted, for example "CASE \"ok\"".
                                cmd = $"CASE \"{value}\"";
                                break;
                            }
                            else
                                return new StatusCode(-255, "参数 value 必须为字符串");
                        default:
                            return new StatusCode(-255, $"{param} 不支持");
                    }
                }
                else
                {
                    return new StatusCode(-255, $"{param} 不支持");
                }
                cmd = new string(' ', _basScript.indent * 2) + cmd;

                _basScript.content.Add(cmd);
                return StatusCode.OK;
            }

            /// <summary>
            /// default 条件
            /// </summary>
            /// <returns></returns>
            public StatusCode DEFAULT()
            {
                // Written at the current depth, the same level as the CASE lines inside the
                // SELECT.
                string cmd = $"DEFAULT";
                cmd = new string(' ', _basScript.indent * 2) + cmd;

                _basScript.content.Add(cmd);
                return StatusCode.OK;
            }

            /// <summary>
            /// 结束 select 语句
            /// </summary>
            /// <returns></returns>
            public StatusCode END_SWITCH()
            {
                // Lowers the counter and the depth first, so ENDSELECT lines up with its SELECT.
                string cmd = $"ENDSELECT";
                _basScript.flagSwitch--;
                _basScript.indent--;
                cmd = new string(' ', _basScript.indent * 2) + cmd;

                _basScript.content.Add(cmd);
                return StatusCode.OK;
            }

            /// <summary>
            /// 跳过条件
            /// </summary>
            /// <param name="param1">RegisterType 或 IOType</param>
            /// <param name="index">索引</param>
            /// <param name="param2">ValuesType</param>
            /// <param name="value">数值</param>
            /// <param name="operatorType">BooleanOperator</param>
            /// <returns></returns>
            public StatusCode SKIP_CONDITION(object param1, int index, object param2, object value, BooleanOperator operatorType = BooleanOperator.EQ)
            {
                // Same comparison forms as IF, but emitted as a single statement that leaves the
                // depth and counters untouched.
                string cmd;
                string op = booleanOperatorMap[operatorType];

                // An MH or MI register on the left is refused before param2 is even examined.
                if (param1 is RegisterType register && (register == RegisterType.MH || register == RegisterType.MI))
                    return new StatusCode(-255, "暂不支持MH和MI" );

                if (param2 is OtherType otherType)
                {
                    switch (otherType)
                    {
                        case OtherType.VALUE:
                            if (value is int IValue || value is double DValue)
                            {
                                cmd = $"SKIP_CONDITION {param1}[{index}] {op} {value}";
                                break;
                            }
                            else
                                return new StatusCode(-255, "参数value必须为数值");
                        case OtherType.STRING:
                            if (value is string SValue)
                            {
                                cmd = $"SKIP_CONDITION {param1}[{index}] {op} \"{value}\"";
                                break;
                            }
                            else
                                return new StatusCode(-255, "参数value必须为字符串");
                        case OtherType.IO_STATUS:
                            if (value is IOStatus io)
                            {
                                cmd = $"SKIP_CONDITION {param1}[{index}] {op} {value}";
                                break;
                            }
                            else
                                return new StatusCode(-255, "参数value必须为 IOStatus.ON 或者 IOStatus.OFF");
                        default:
                            return new StatusCode(-255, $"{param2} 不支持");
                    }
                }
                else if (param2 is RegisterType || param2 is IOType)
                {
                    // The MH/MI restriction also applies when the right-hand side is a register.
                    if (param2 is RegisterType item && (item == RegisterType.MH || item == RegisterType.MI))
                        return new StatusCode(-255, "暂不支持MH和MI");

                    if (value is int)
                        cmd = $"SKIP_CONDITION {param1}[{index}] {op} {param2}[{value}]";
                    else
                        return new StatusCode(-255, "参数value必须为整数");
                }
                else
                    return new StatusCode(-255, $"{param2} 不支持");
                // Reached only with a built command; every rejection above returned without
                // writing.
                cmd = new string(' ', _basScript.indent * 2) + cmd;
                _basScript.content.Add(cmd);
                return StatusCode.OK;
            }

            /// <summary>
            /// 转至标签
            /// </summary>
            /// <param name="index">标签索引</param>
            /// <returns></returns>
            public StatusCode GOTO(int index)
            {
                // For example, index 3 gives "GOTO LABEL3", the unqualified form.
                string cmd = $"GOTO LABEL{index}";
                cmd = new string(' ', _basScript.indent * 2) + cmd;

                _basScript.content.Add(cmd);
                return StatusCode.OK;
            }

            /// <summary>
            /// 标签
            /// </summary>
            /// <param name="index">标签索引</param>
            /// <returns></returns>
            public StatusCode LABEL(int index)
            {
                // The label is qualified by the program name. With name "main_prog" and index 3
                // this gives "LABEL main_prog::LABEL3", while GOTO and SKIP refer to it as
                // "LABEL3".
                string cmd = $"LABEL {_basScript.name}::LABEL{index}";
                cmd = new string(' ', _basScript.indent * 2) + cmd;

                _basScript.content.Add(cmd);
                return StatusCode.OK;
            }

            /// <summary>
            /// break指令
            /// </summary>
            /// <returns></returns>
            public StatusCode BREAK()
            {
                // Emitted as is; nothing checks flagWhile or flagSwitch to confirm it is inside a
                // loop.
                string cmd = "BREAK";
                cmd = new string(' ', _basScript.indent * 2) + cmd;

                _basScript.content.Add(cmd);
                return StatusCode.OK;
            }

            /// <summary>
            /// continue指令
            /// </summary>
            /// <returns></returns>
            public StatusCode CONTINUE()
            {
                // Like BREAK, it is written at the current depth without any block check.
                string cmd = "CONTINUE";
                cmd = new string(' ', _basScript.indent * 2) + cmd;

                _basScript.content.Add(cmd);
                return StatusCode.OK;
            }
        }

        /// <summary>
        /// 结构指令
        /// </summary>
        public class BasStructure : IBasScript.IBasStructure
        {
            /// <summary>
            /// Parent reference used by the wait, flow and program-handling commands below.
            /// </summary>
            readonly private BasScript _basScript;

            /// <summary>
            /// BasStructure 构造方法
            /// </summary>
            /// <param name="basScript"></param>
            public BasStructure(BasScript basScript)
            {
                _basScript = basScript;
            }

            /// <summary>
            /// wait condition 条件
            /// </summary>
            /// <param name="param1">RegisterType</param>
            /// <param name="index">寄存器索引</param>
            /// <param name="param2">RegisterType 或 ValuesType</param>
            /// <param name="value">数值</param>
            /// <param name="operatorType">BooleanOperator</param>
            /// <returns></returns>
            public StatusCode WAIT(object param1, int index, object param2, object value, BooleanOperator operatorType = BooleanOperator.EQ)
            {
                // Emits "WAIT COND <param1>[index] <op> <right side>". Unlike IF, param2 may be an
                // OtherType, an IOType or a ValuesType. A RegisterType on the right is not listed,
                // so it falls to the final rejection.
                string cmd;
                string op = booleanOperatorMap[operatorType];

                // An SR register on the left is refused up front.
                if (param1 is RegisterType item && item == RegisterType.SR)
                    return new StatusCode(-255, "暂不支持SR");

                if (param2 is OtherType otherType)
                {
                    switch (otherType)
                    {
                        case OtherType.VALUE:
                            if (value is int IValue || value is double DValue)
                            {
                                cmd = $"WAIT COND {param1}[{index}] {op} {value}";
                                break;
                            }
                            else
                                return new StatusCode(-255, "参数value必须为数值");
                        case OtherType.STRING:
                            if (value is string SValue)
                            {
                                cmd = $"WAIT COND {param1}[{index}] {op} \"{value}\"";
                                break;
                            }
                            else
                                return new StatusCode(-255, "参数value必须为字符串");
                        case OtherType.IO_STATUS:
                            if (value is IOStatus io)
                            {
                                cmd = $"WAIT COND {param1}[{index}] {op} {value}";
                                break;
                            }
                            else
                                return new StatusCode(-255, "参数value必须为 IOStatus.ON 或者 IOStatus.OFF");
                        default:
                            return new StatusCode(-255, $"{param2} 不支持");
                    }
                }
                else if (param2 is IOType)
                {
                    // An IO comparison target takes value as an int index, for example "<io
                    // type>[4]".
                    if (value is int)
                        cmd = $"WAIT COND {param1}[{index}] {op} {param2}[{value}]";
                    else
                        return new StatusCode(-255, "参数value必须为整数");
                }
                else if (param2 is ValuesType valuesType)
                {
                    switch (valuesType)
                    {
                        // ValuesType.VALUE produces the same literal text as OtherType.VALUE.
                        case ValuesType.VALUE:
                            if (value is int IValue || value is double DValue)
                            {
                                cmd = $"WAIT COND {param1}[{index}] {op} {value}";
                                break;
                            }
                            else
                                return new StatusCode(-255, "参数value必须为数值");
                        // ValuesType.R names a register by index, for example value 5 gives
                        // "R[5]".
                        case ValuesType.R:
                            if (value is int)
                            {
                                cmd = $"WAIT COND {param1}[{index}] {op} {param2}[{value}]";
                                break;
                            }
                            else
                                return new StatusCode(-255, "参数value必须为整数");
                        default:
                            return new StatusCode(-255, $"{param2} 不支持");
                    }
                }
                else
                    return new StatusCode(-255, $"{param2} 不支持");
                cmd = new string(' ', _basScript.indent * 2) + cmd;

                _basScript.content.Add(cmd);
                return StatusCode.OK;
            }

            /// <summary>
            /// WAIT_TIME
            /// </summary>
            /// <param name="param">ValuesType</param>
            /// <param name="value">时间</param>
            /// <returns></returns>
            public StatusCode WAIT_TIME(ValuesType param, double value)
            {
                // With VALUE the double is the wait time literal. With R it is printed as an
                // index, for example 2 gives "WAIT TIME R[2]".
                string cmd;
                switch (param)
                {
                    case ValuesType.VALUE:
                        cmd = $"WAIT TIME {value}";
                        break;
                    case ValuesType.R:
                        cmd = $"WAIT TIME {param}[{value}]";
                        break;
                    default:
                        return new StatusCode(-255, $"{param} 不支持");
                }
                cmd = new string(' ', _basScript.indent * 2) + cmd;

                _basScript.content.Add(cmd);
                return StatusCode.OK;
            }

            /// <summary>
            /// PAUSE 指令
            /// </summary>
            /// <returns></returns>
            public StatusCode PAUSE()
            {
                // A fixed statement with no arguments, written at the current depth.
                string cmd = "PAUSE";
                cmd = new string(' ', _basScript.indent * 2) + cmd;

                _basScript.content.Add(cmd);
                return StatusCode.OK;
            }

            /// <summary>
            /// Abort 指令
            /// </summary>
            /// <returns></returns>
            public StatusCode ABORT()
            {
                // A fixed statement with no arguments, written at the current depth.
                string cmd = "ABORT";
                cmd = new string(' ', _basScript.indent * 2) + cmd;

                _basScript.content.Add(cmd);
                return StatusCode.OK;
            }

            /// <summary>
            /// call 指令
            /// </summary>
            /// <param name="name">程序名</param>
            /// <returns></returns>
            public StatusCode CALL(string name)
            {
                // CALL writes two lines. An IMPORT goes to the very top, ahead of the program name
                // line, and the CALL goes at the current position. Each call adds its own IMPORT,
                // so CALL("a") then CALL("b") leaves "IMPORT b", "IMPORT a" and then the name line
                // at the start.
                string cmd = $"IMPORT {name}";
                _basScript.content.Insert(0, cmd);

                cmd = $"CALL \"{name}\"";
                cmd = new string(' ', _basScript.indent * 2) + cmd;

                _basScript.content.Add(cmd);
                return StatusCode.OK;
            }

            /// <summary>
            /// run 指令
            /// </summary>
            /// <param name="name">程序名</param>
            /// <returns></returns>
            public StatusCode RUN(string name)
            {
                // Unlike CALL, RUN adds no IMPORT line.
                string cmd = $"RUN \"{name}\"";
                cmd = new string(' ', _basScript.indent * 2) + cmd;

                _basScript.content.Add(cmd);
                return StatusCode.OK;
            }

            /// <summary>
            /// load 指令
            /// </summary>
            /// <param name="param">LoadType</param>
            /// <param name="value">Value</param>
            /// <returns></returns>
            public StatusCode LOAD(LoadType param, object value)
            {
                // R and SR share one branch, and value must be an int index, for example "LOAD
                // SR[4]". VALUE here also accepts float, and STRING is quoted.
                string cmd;
                switch (param)
                {
                    case LoadType.R:
                    case LoadType.SR:
                        if (value is int item)
                            cmd = $"LOAD {param}[{item}]";
                        else
                            return new StatusCode(-255, "参数value必须为整数");
                        break;
                    case LoadType.VALUE:
                        if (value is int || value is float || value is double)
                            cmd = $"LOAD {value}";
                        else
                            return new StatusCode(-255, "参数value必须为数值");
                        break;
                    case LoadType.STRING:
                        if (value is string str)
                            cmd = $"LOAD \"{str}\"";
                        else
                            return new StatusCode(-255, "参数value必须为字符串");
                        break;
                    default:
                        return new StatusCode(-255, $"{param} 不支持");
                }
                cmd = new string(' ', _basScript.indent * 2) + cmd;

                _basScript.content.Add(cmd);
                return StatusCode.OK;
            }

            /// <summary>
            /// unload 指令
            /// </summary>
            /// <param name="param">LoadType</param>
            /// <param name="value">Value</param>
            /// <returns></returns>
            public StatusCode UNLOAD(LoadType param, object value)
            {
                // Same argument rules and layout as LOAD, with the UNLOAD keyword.
                string cmd;
                switch (param)
                {
                    case LoadType.R:
                    case LoadType.SR:
                        if (value is int item)
                            cmd = $"UNLOAD {param}[{item}]";
                        else
                            return new StatusCode(-255, "参数value必须为整数");
                        break;
                    case LoadType.VALUE:
                        if (value is int || value is float || value is double)
                            cmd = $"UNLOAD {value}";
                        else
                            return new StatusCode(-255, "参数value必须为数值");
                        break;
                    case LoadType.STRING:
                        if (value is string str)
                            cmd = $"UNLOAD \"{str}\"";
                        else
                            return new StatusCode(-255, "参数value必须为字符串");
                        break;
                    default:
                        return new StatusCode(-255, $"{param} 不支持");
                }
                cmd = new string(' ', _basScript.indent * 2) + cmd;

                _basScript.content.Add(cmd);
                return StatusCode.OK;
            }

            /// <summary>
            /// exec 指令
            /// </summary>
            /// <param name="param">LoadType</param>
            /// <param name="value">Value</param>
            /// <returns></returns>
            public StatusCode EXEC(LoadType param, object value)
            {
                // Same argument rules and layout as LOAD, with the EXEC keyword.
                string cmd;
                switch (param)
                {
                    case LoadType.R:
                    case LoadType.SR:
                        if (value is int item)
                            cmd = $"EXEC {param}[{item}]";
                        else
                            return new StatusCode(-255, "参数value必须为整数");
                        break;
                    case LoadType.VALUE:
                        if (value is int || value is float || value is double)
                            cmd = $"EXEC {value}";
                        else
                            return new StatusCode(-255, "参数value必须为数值");
                        break;
                    case LoadType.STRING:
                        if (value is string str)
                            cmd = $"EXEC \"{str}\"";
                        else
                            return new StatusCode(-255, "参数value必须为字符串");
                        break;
                    default:
                        return new StatusCode(-255, $"{param} 不支持");
                }
                cmd = new string(' ', _basScript.indent * 2) + cmd;

                _basScript.content.Add(cmd);
                return StatusCode.OK;
            }
        }

        /// <summary>
        /// Socket 通信
        /// </summary>
        public class BasSocket : IBasScript.IBasSocket
        {
            /// <summary>
            /// Parent reference; socket commands only append lines and keep no connection state.
            /// </summary>
            readonly private BasScript _basScript;

            public BasSocket(BasScript basScript)
            {
                _basScript = basScript;
            }

            /// <summary>
            /// 开启服务
            /// </summary>
            /// <param name="index">socket 序号</param>
            /// <returns></returns>
            public StatusCode OPEN(int index)
            {
                // For example, index 1 gives "SOCKET_OPEN SK[1]". Nothing checks whether the
                // socket was opened before other socket commands are emitted.
                string cmd = $"SOCKET_OPEN SK[{index}]";
                cmd = new string(' ', _basScript.indent * 2) + cmd;

                _basScript.content.Add(cmd);
                return StatusCode.OK;
            }

            /// <summary>
            /// 断开服务
            /// </summary>
            /// <param name="index">socket 序号</param>
            /// <returns></returns>
            public StatusCode CLOSE(int index)
            {
                // Emits "SOCKET_CLOSE SK[n]" at the current depth.
                string cmd = $"SOCKET_CLOSE SK[{index}]";
                cmd = new string(' ', _basScript.indent * 2) + cmd;

                _basScript.content.Add(cmd);
                return StatusCode.OK;
            }

            /// <summary>
            /// 连接服务
            /// </summary>
            /// <param name="index">socket 序号</param>
            /// <returns></returns>
            public StatusCode CONNECT(int index)
            {
                // Emits "SOCKET_CONNECT SK[n]" at the current depth.
                string cmd = $"SOCKET_CONNECT SK[{index}]";
                cmd = new string(' ', _basScript.indent * 2) + cmd;

                _basScript.content.Add(cmd);
                return StatusCode.OK;
            }

            /// <summary>
            /// 发送消息
            /// </summary>
            /// <param name="index">socket 序号</param>
            /// <param name="msgType">StrType</param>
            /// <param name="value">数值</param>
            /// <returns></returns>
            public StatusCode SEND(int index, StrType msgType, object value)
            {
                // The payload is either an SR register, where value must be an int index, or a
                // quoted literal string.
                string cmd;
                switch (msgType)
                {
                    case StrType.SR:
                        if (value is int SRIndex)
                            cmd = $"SOCKET_SEND SK[{index}] SR[{SRIndex}]";
                        else
                            return new StatusCode(-255, "参数value必须为整数");
                        break;
                    case StrType.STRING:
                        if (value is string message)
                            cmd = $"SOCKET_SEND SK[{index}] \"{message}\"";
                        else
                            return new StatusCode(-255, "参数value必须为字符串");
                        break;
                    default:
                        return new StatusCode(-255, $"{msgType} 不支持");
                }
                cmd = new string(' ', _basScript.indent * 2) + cmd;

                _basScript.content.Add(cmd);
                return StatusCode.OK;
            }

            /// <summary>
            /// 接收消息
            /// </summary>
            /// <param name="index">socket 序号</param>
            /// <param name="msgLength">最大字节数</param>
            /// <param name="msgType">StrType</param>
            /// <param name="value">数值</param>
            /// <returns></returns>
            public StatusCode RECV(int index, int msgLength, StrType msgType, object value)
            {
                // The maximum length sits between the socket and the target, for example
                // "SOCKET_RECV SK[1] 64 SR[2]". msgLength is not range-checked.
                string cmd;
                switch (msgType)
                {
                    case StrType.SR:
                        if (value is int SRIndex)
                            cmd = $"SOCKET_RECV SK[{index}] {msgLength} SR[{SRIndex}]";
                        else
                            return new StatusCode(-255, "参数value必须为整数");
                        break;
                    case StrType.STRING:
                        if (value is string message)
                            cmd = $"SOCKET_RECV SK[{index}] {msgLength} \"{message}\"";
                        else
                            return new StatusCode(-255, "参数value必须为字符串");
                        break;
                    default:
                        return new StatusCode(-255, $"{msgType} 不支持");
                }
                cmd = new string(' ', _basScript.indent * 2) + cmd;

                _basScript.content.Add(cmd);
                return StatusCode.OK;
            }
        }

        /// <summary>
        /// Modbus TCP 通信
        /// </summary>
        public class BasModbus : IBasScript.IBasModbus
        {
            /// <summary>
            /// Parent reference for the Modbus commands. They validate nothing except the value
            /// form in WRITE_MH.
            /// </summary>
            readonly private BasScript _basScript;

            public BasModbus(BasScript basScript)
            {
                _basScript = basScript;
            }

            /// <summary>
            /// 读取 Holding Register
            /// </summary>
            /// <param name="index">modbus 序号</param>
            /// <param name="id">id</param>
            /// <param name="address">读取起始地址</param>
            /// <param name="length">读取 holding register 的数量</param>
            /// <param name="rIndex">数值寄存器</param>
            /// <returns></returns>
            public StatusCode READ_MH(int index, int id, int address, int length, int rIndex)
            {
                // Arguments are written positionally, and the destination is given as an R
                // register. For example, 1, 2, 100, 4, 10 gives "READ_MH 1 2 100 4 R[10]".
                string cmd = $"READ_MH {index} {id} {address} {length} R[{rIndex}]";
                cmd = new string(' ', _basScript.indent * 2) + cmd;

                _basScript.content.Add(cmd);
                return StatusCode.OK;
            }

            /// <summary>
            /// 读取 Input Register
            /// </summary>
            /// <param name="index">modbus 序号</param>
            /// <param name="id">id</param>
            /// <param name="address">读取起始地址</param>
            /// <param name="length">读取 input register 的数量</param>
            /// <param name="rIndex">数值寄存器</param>
            /// <returns></returns>
            public StatusCode READ_MI(int index, int id, int address, int length, int rIndex)
            {
                // Same positional layout as READ_MH, with the READ_MI keyword.
                string cmd = $"READ_MI {index} {id} {address} {length} R[{rIndex}]";
                cmd = new string(' ', _basScript.indent * 2) + cmd;

                _basScript.content.Add(cmd);
                return StatusCode.OK;
            }

            /// <summary>
            /// 向 Holding Register 写数据
            /// </summary>
            /// <param name="index">modbus 序号</param>
            /// <param name="id">id</param>
            /// <param name="address">要写到的起始位置</param>
            /// <param name="length">要写的数据量</param>
            /// <param name="valueType">ValuesType</param>
            /// <param name="value">数值</param>
            /// <returns></returns>
            public StatusCode WRITE_MH(int index, int id, int address, int length, ValuesType valueType, int value)
            {
                // The source is either a register, R[value], or a literal int. For example, VALUE
                // 7 gives "WRITE_MH 1 2 100 1 7".
                string cmd;
                switch (valueType)
                {
                    case ValuesType.R:
                        cmd = $"WRITE_MH {index} {id} {address} {length} {valueType}[{value}]";
                        break;
                    case ValuesType.VALUE:
                        cmd = $"WRITE_MH {index} {id} {address} {length} {value}";
                        break;
                    default:
                        return new StatusCode(-255, $"{valueType} 不支持");
                }
                cmd = new string(' ', _basScript.indent * 2) + cmd;

                _basScript.content.Add(cmd);
                return StatusCode.OK;
            }
        }

        /// <summary>
        /// 视觉指令
        /// </summary>
        public class BasVision : IBasScript.IBasVision
        {
            /// <summary>
            /// Parent reference for the vision commands, each of which writes one quoted program
            /// name.
            /// </summary>
            readonly private BasScript _basScript;

            public BasVision(BasScript basScript)
            {
                _basScript = basScript;
            }

            /// <summary>
            /// vision_find 指令
            /// </summary>
            /// <param name="name">VR 程序名称</param>
            /// <returns></returns>
            public StatusCode FIND(string name)
            {
                // For example, name "cam1" gives "VISION_FIND \"cam1\"".
                string cmd = $"VISION_FIND \"{name}\"";
                cmd = new string(' ', _basScript.indent * 2) + cmd;

                _basScript.content.Add(cmd);
                return StatusCode.OK;
            }

            /// <summary>
            /// vision_get_offset 指令
            /// </summary>
            /// <param name="name">VR 程序名称</param>
            /// <param name="index">VR 寄存器索引</param>
            /// <param name="labelIndex">标签子命令，GOTO LABEL 索引数值</param>
            /// <returns></returns>
            public StatusCode GET_OFFSET(string name, int index, int labelIndex)
            {
                // The jump target is written in bracket form, "LABEL[n]", unlike the "LABELn" form
                // used by GOTO and SKIP.
                string cmd = $"VISION_GET_OFFSET \"{name}\" VR[{index}] GOTO LABEL[{labelIndex}]";
                cmd = new string(' ', _basScript.indent * 2) + cmd;

                _basScript.content.Add(cmd);
                return StatusCode.OK;
            }

            /// <summary>
            /// vision_get_quantity 指令
            /// </summary>
            /// <param name="name">VR 程序名称</param>
            /// <param name="index">寄存器R索引</param>
            /// <returns></returns>
            public StatusCode GET_QUANTITY(string name, int index)
            {
                // The result register is always an R register, for example "VISION_GET_QUANTITY
                // \"cam1\" R[3]".
                string cmd = $"VISION_GET_QUANTITY \"{name}\" R[{index}]";
                cmd = new string(' ', _basScript.indent * 2) + cmd;

                _basScript.content.Add(cmd);
                return StatusCode.OK;
            }
        }
    }
}

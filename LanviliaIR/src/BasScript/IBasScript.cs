/*
 * Declares the script-command interface. Its own members cover assignment, and nested interfaces
 * group the logical, Modbus, motion, socket, structure and vision commands. Every method returns a
 * StatusCode instead of a value. The groups are nested types, so implementing IBasScript does not
 * require implementing them; each one is implemented separately under a name such as
 * IBasScript.IBasLogical.
 */
using Lanvilia.IR.Types;
namespace Lanvilia.IR.BasScript
{
    public interface IBasScript
    {
        #region Assignment Class
        /// <summary>
        /// This overload takes two target kind and index pairs, plus an optional extra index and
        /// value that default to 0 when omitted.
        /// </summary>
        StatusCode AssignValue(AssignType param1, int index, AssignType param2, int value, int optIndex = 0, int optValue = 0);
	    /// <summary>
	    /// A call with three arguments can only bind here, because the other AssignValue overload
	    /// needs at least four.
	    /// </summary>
	    StatusCode AssignValue(AssignType param, int index, object value);
	    StatusCode SetParam(ParamType type, ValuesType valueType, double value);
        #endregion

        #region Logical Class
        /// <summary>
        /// The conditional members share one shape: a left operand and index, a right operand and
        /// value, and an operator that defaults to EQ, so omitting it tests for equality.
        /// </summary>
        public interface IBasLogical
        {
            StatusCode IF(object param1, int index, object param2, object value, BooleanOperator operatorType = BooleanOperator.EQ);
            StatusCode ELSE_IF(object param1, int index, object param2, object value, BooleanOperator operatorType = BooleanOperator.EQ);
            /// <summary>
            /// ELSE, END_IF, END_WHILE, DEFAULT and END_SWITCH take no arguments.
            /// </summary>
            StatusCode ELSE();
            StatusCode END_IF();
            StatusCode WHILE(object param1, int index, object param2, object value, BooleanOperator operatorType = BooleanOperator.EQ);
            StatusCode END_WHILE();
            StatusCode SWITCH(object param, int index);
            StatusCode CASE(object param, object value);
            StatusCode DEFAULT();
            StatusCode END_SWITCH();
            StatusCode SKIP_CONDITION(object param1, int index, object param2, object value, BooleanOperator operatorType = BooleanOperator.EQ);
            /// <summary>
            /// GOTO and LABEL both take an int index, so a jump target is an integer, not a name.
            /// </summary>
            StatusCode GOTO(int index);
            StatusCode LABEL(int index);
            StatusCode BREAK();
            StatusCode CONTINUE();
        }
        #endregion

        #region Modbus
        /// <summary>
        /// Both reads carry an rIndex, while WRITE_MH carries a ValuesType and an int value
        /// instead.
        /// </summary>
        public interface IBasModbus
        {
            StatusCode READ_MH(int index, int id, int address, int length, int rIndex);
            StatusCode READ_MI(int index, int id, int address, int length, int rIndex);
            StatusCode WRITE_MH(int index, int id, int address, int length, ValuesType valueType, int value);
        }
        #endregion

        #region Motion
        public interface IBasMotion
        {
            /// <summary>
            /// Every motion method ends with smoothDistance defaulting to 0.0 and extraParam
            /// defaulting to null, so both can be left out.
            /// </summary>
            StatusCode MoveJoint(MovePoseType poseType, int poseIndex, SpeedType speedType, double speedValue, SmoothType smoothType, double smoothDistance = 0.0, BasScript.ExtraParam extraParam = null);
            StatusCode MoveLine(MovePoseType poseType, int poseIndex, SpeedType speedType, double speedValue, SmoothType smoothType, double smoothDistance = 0.0, BasScript.ExtraParam extraParam = null);
            /// <summary>
            /// MoveCircle needs two pose type and index pairs, unlike the single-target moves.
            /// </summary>
            StatusCode MoveCircle(MovePoseType poseType1, int poseIndex1, MovePoseType poseType2, int poseIndex2, SpeedType speedType, double speedValue, SmoothType smoothType, double smoothDistance = 0.0, BasScript.ExtraParam extraParam = null);
            StatusCode Jump(MovePoseType poseType, int poseIndex, double speedValue, double speedRatio, SpeedType limZType, double limZValue, SmoothType smoothType, double smoothDistance = 0.0, BasScript.ExtraParam extraParam = null);
            /// <summary>
            /// Jump3 and Jump3CP take a list of pose indices under one pose type, and Jump3CP has
            /// no speedRatio.
            /// </summary>
            StatusCode Jump3(MovePoseType poseType, System.Collections.Generic.List<int> poseIndex, double speedValue, double speedRatio, SmoothType smoothType, double smoothDistance = 0.0, BasScript.ExtraParam extraParam = null);
            StatusCode Jump3CP(MovePoseType poseType, System.Collections.Generic.List<int> poseIndex, double speedValue, SmoothType smoothType, double smoothDistance = 0.0, BasScript.ExtraParam extraParam = null);
        }
        #endregion

        #region Socket
        public interface IBasSocket
        {
            StatusCode OPEN(int index);
            StatusCode CLOSE(int index);
            StatusCode CONNECT(int index);
            /// <summary>
            /// SEND and RECV pass the message as an object tagged by StrType, and RECV also takes
            /// msgLength.
            /// </summary>
            StatusCode SEND(int index, StrType msgType, object value);
            StatusCode RECV(int index, int msgLength, StrType msgType, object value);
        }
        #endregion

        #region Structure
        public interface IBasStructure
        {
            /// <summary>
            /// WAIT uses the same operand shape and EQ-default operator as the conditional methods.
            /// </summary>
            StatusCode WAIT(object param1, int index, object param2, object value, BooleanOperator operatorType = BooleanOperator.EQ);
            StatusCode WAIT_TIME(ValuesType param, double value);
            StatusCode PAUSE();
            StatusCode ABORT();
            StatusCode CALL(string name);
            StatusCode RUN(string name);
            /// <summary>
            /// LOAD, UNLOAD and EXEC share a LoadType tag and an untyped value.
            /// </summary>
            StatusCode LOAD(LoadType param, object value);
            StatusCode UNLOAD(LoadType param, object value);
            StatusCode EXEC(LoadType param, object value);
        }
        #endregion

        #region Vision
        public interface IBasVision
        {
            /// <summary>
            /// Vision commands address their target by name, and GET_OFFSET and GET_QUANTITY also
            /// take integer indices.
            /// </summary>
            StatusCode FIND(string name);
            StatusCode GET_OFFSET(string name, int index, int labelIndex);
            StatusCode GET_QUANTITY(string name, int index);
        }
        #endregion
    }
}

/*
 * Builds the request for the opposite conversion, from joint values toward a Cartesian pose. It
 * copies the frame numbers and nine joint values out of a ProgramPose into two list-wrapping
 * objects. GenerateReqFromJoint fills them and reports a failure as a StatusCode.
 */
using System;
using System.Collections.Generic;

namespace Lanvilia.IR.ProgramPoses
{
    public  class ConvertJointToCartReq
    {
        public Data1 data1 { get; set; }
        public Data2 data2 { get; set; }
        public class Data1
        {
            public List<int> data { get; set; } = new List<int>();
        }

        
        public class Data2
        {
            public List<double> data { get; set; } = new List<double>();
        }

        internal StatusCode GenerateReqFromJoint(ProgramPose pose)
        {
            try
            {
                // The list holds 1, then Tf, then Uf. That puts Tf before Uf, the reverse of the
                // uf_id, tf_id order in ConvertCartToJointReq.
                this.data1 = new Data1 { data = new List<int> { 1, pose.PoseData.CartData.Tf, pose.PoseData.CartData.Uf } };
                // Always nine values, J1 through J9 in order.
                this.data2 = new Data2
                {
                    data = new List<double>
                    {
                        pose.PoseData.Joint.J1, pose.PoseData.Joint.J2, pose.PoseData.Joint.J3, pose.PoseData.Joint.J4, pose.PoseData.Joint.J5,
                        pose.PoseData.Joint.J6, pose.PoseData.Joint.J7, pose.PoseData.Joint.J8, pose.PoseData.Joint.J9
                    }
                };
                return StatusCode.OK;
            }
            catch (Exception ex)
            {

                // An exception, such as a null PoseData, CartData or Joint, comes back as code
                // -255 with its message. data1 may already have been replaced by then.
                return new StatusCode(-255, ex.Message);
            }
        }

    }

    
}

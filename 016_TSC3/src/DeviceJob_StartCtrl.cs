/*
 * Startup job that requests the timing classes from the component posted to as "DBCTRL", hands
 * them to OnSetTimingClasses subscribers, and then starts the server through the environment cast
 * to TscDeviceController. Start posts the request and moves State to waiting_for_DB_response.
 * ProcessMsg(Msg) acts only in that state and only on Rsp_DB_GetTimingClasses, after which State
 * becomes end. Both ProcessMsg overloads return true once State is end, which tells the caller the
 * job is finished. Device messages never change State.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using TSC3.lib.io;
using TscTypes;
using TSC3.Device;

namespace TSC3
{
    class DeviceJob_StartCtrl : DeviceJob 
    {
      

        public delegate void OnSetTimingClassesDelegate(Dictionary<long, TimingClass> TimingClasses);
        public event OnSetTimingClassesDelegate OnSetTimingClasses;

        Dictionary<long, TimingClass> TimingClassesHolder;

        enum eState
        {
            start,
            waiting_for_DB_response,
            end
        }

        eState State;


        public DeviceJob_StartCtrl(UInt64 id, MsgNode env)
            : base(id, env)
        {

            State = eState.start;
        }

        /// <summary>
        /// Returns false on every call, because State is already waiting_for_DB_response when
        /// checked; completion is reported later by ProcessMsg(Msg).
        /// </summary>
        public bool Start()
        {
            
            Console.WriteLine("DeviceJob_StartCtrl Start");


            //wait for DataBase
            Msg m4 = new Msg(eCommandID.DB_GetTimingClasses, JobID, null);
            Env.PostMsg(m4, "DBCTRL");
            State = eState.waiting_for_DB_response;

          
            if (State == eState.end)
                return true;
            return false;

        }

        public override bool ProcessMsg(TscDeviceMsg decoded_msg, object original_msg)
        {
            switch (State)
            {
                case eState.start:
                    switch (decoded_msg.Header.Command)
                    {
                        default:
                            break;
                    }
                    break;
            }
            if (State == eState.end)
                return true;

            return false;
        }


        public override bool ProcessMsg(Msg msg)
        {
            result r;

            switch (State)
            {
                case eState.waiting_for_DB_response:

                    switch (msg.CommandID)
                    {
                        case eCommandID.Rsp_DB_GetTimingClasses:
                            Console.WriteLine("Rsp_DB_GetTimingClasses");

                            // The reply payload is a result whose obj holds the dictionary; a
                            // payload of any other type makes these casts throw
                            // InvalidCastException.
                            r = (result)msg.obj;
                            TimingClassesHolder = (Dictionary<long, TimingClass>)r.obj;

                            
                            OnSetTimingClasses(TimingClassesHolder);


                            //Start
                            ((TscDeviceController)Env).StartServer();
                            State = eState.end;
                            break;

                    }
                    break;
            }

            if (State == eState.end)
                return true;

            return false;
        }



        /// <summary>
        /// Always returns true and leaves State unchanged.
        /// </summary>
        override public bool Cancel()
        {
          

            return true;
        }
    }
}

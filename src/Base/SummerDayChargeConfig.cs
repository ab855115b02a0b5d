/*
 * Holds one daily charge event read from a server JSON object: its id, begin and end times,
 * prices, day count, a claim value and raw JSON parts for pay and extra info. The received record
 * is kept twice, as the raw JSON array and as a list of ints. SetRecvRecordList replaces the raw
 * array but only adds ids that are not yet in the list, so the list grows and never shrinks.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Base
{
    public class SummerDayChargeConfig
    {
        int eventId;
        long startTime;
        long endTime;
        int dailyPrice;
        JsonValue totalPayInfo;
        JsonValue extraInfo;
        int dailyPayPrice;
        int dayCount;
        JsonValue recvRecord;
        int canReceive;
        List<int> recvRecordList = new List<int>();


        public SummerDayChargeConfig(JsonValue json)
        {
            eventId = json.Get("eventId").GetInt();
            startTime = json.Get("beginTime").GetLong();
            endTime = json.Get("endTime").GetLong();
            dailyPrice = json.Get("dailyPrice").GetInt();
            totalPayInfo = json.Get("totalPayInfo");
            extraInfo = json.Get("extraInfo");
            dailyPayPrice = json.Get("dailyPayPrice").GetInt();
            dayCount = json.Get("dayCount").GetInt();
            recvRecord = json.Get("recvRecord");
            // Every entry is copied; duplicates in the JSON stay duplicated in the list.
            for(int i = 0; i<recvRecord.GetLength(); i++)
            {
                recvRecordList.Add(recvRecord.Get(i).GetInt());
            }
            canReceive = json.Get("canReceive").GetInt();

        }

        public int GetEventId()
        {
            return eventId;
        }

        public long GetStartTime()
        {
            return startTime;
        }

        public long GetEndTime()
        {
            return endTime;
        }

        public int GetDailyPrice()
        {
            return dailyPrice;
        }

        public JsonValue GetTotalPayInfo()
        {
            return totalPayInfo;
        }

        public JsonValue GetExtraInfo()
        {
            return extraInfo;
        }

        public int GetDailyPayPrice()
        {
            return dailyPayPrice;
        }

        public int GetDayCount()
        {
            return dayCount;
        }

        public JsonValue GetRecvRecord()
        {
            // This is the array from the last constructor or SetRecvRecordList call, which may
            // lack ids merged into the list earlier.
            return recvRecord;
        }

        public int GetCanReceive()
        {
            return canReceive;
        }

        public void SetRecvRecordList(JsonValue json)
        {
            recvRecord = json.Get("recvRecord");
            for (int i = 0; i < recvRecord.GetLength(); i++)
            {
                if(!recvRecordList.Contains(recvRecord.Get(i).GetInt()))
                {
                    recvRecordList.Add(recvRecord.Get(i).GetInt());
                }
                
            }
        }

        public List<int> GetRecvRecordList()
        {
            // The live list is returned, not a copy, so changes made by callers show up in later
            // calls.
            return recvRecordList;
        }
    }
}

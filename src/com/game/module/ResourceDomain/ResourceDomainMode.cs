/*
 * Keeps the resource domain state sent by the server: the tower list, held in ascending resId
 * order, and the busy and total worker counts. UpdateInfo replaces everything and fires
 * DataUpdate(3) and then DataUpdate(0); UpdateResource patches a single tower. Domain config is
 * read lazily from SysResourceDomainVo into a dictionary on first use. ParseAward scales a reward
 * row by tower level and star bonus.
 */
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using PCustomDataType;

namespace com.game.module.ResourceDomain
{
    /// <summary>
    /// The resource domain: its towers from the server (list, by domain id), the workers busy and
    /// owned, and the domains' config. DataUpdate(0) redraws the towers, DataUpdate(3) the worker
    /// count.
    /// </summary>
    public class ResourceDomainMode : BaseMode<ResourceDomainMode>
    {
        public List<PResource> list = new List<PResource>();
        public byte workerNum;
        public byte totalWorkerNum;
        public bool LvRewardTips;

        private Dictionary<uint, DomainInfo> domainInfos;

        public int SysDomainCount
        {
            get
            {
                InitDomainInfos();
                return domainInfos.Count;
            }
        }

        private void InitDomainInfos()
        {
            // Built only once, so later changes to the table are not picked up.
            if (domainInfos != null)
            {
                return;
            }
            domainInfos = new Dictionary<uint, DomainInfo>();
            foreach (object temp in BaseDataMgr.instance.GetDicByType<SysResourceDomainVo>().Values)
            {
                SysResourceDomainVo vo = (SysResourceDomainVo)temp;
                // When an id appears twice, the first row read is kept.
                if (!domainInfos.ContainsKey(vo.id))
                {
                    domainInfos.Add(vo.id, new DomainInfo { id = vo.id, name = vo.name, openLv = vo.start_lvl });
                }
            }
        }

        public DomainInfo GetDomainInfo(uint id)
        {
            InitDomainInfos();
            DomainInfo info;
            // An unknown id returns the default DomainInfo.
            domainInfos.TryGetValue(id, out info);
            return info;
        }

        public PResource GetPResource(uint resId)
        {
            return list.Find(p => p.resId == resId);
        }

        public void UpdateInfo(byte workerNum, byte totalWorkerNum, List<PResource> list)
        {
            this.list = list;
            // This sorts the caller's list in place, because the list is stored without copying.
            this.list.Sort((a, b) => a.resId.CompareTo(b.resId));
            UpdateWorker(workerNum, totalWorkerNum);
            DataUpdate(0);
        }

        public void UpdateWorker(byte workerNum, byte totalWorkerNum)
        {
            this.workerNum = workerNum;
            this.totalWorkerNum = totalWorkerNum;
            DataUpdate(3);
        }

        public void UpdateResource(PResource info)
        {
            int index = list.FindIndex(p => p.resId == info.resId);
            if (index < 0)
            {
                list.Add(info);
                // Sorting again after an add keeps ascending resId order; a replacement keeps its
                // slot because its resId is the same.
                list.Sort((a, b) => a.resId.CompareTo(b.resId));
            }
            else
            {
                list[index] = info;
            }
            DataUpdate(0);
        }

        /// <summary>
        /// A reward row {.., goods id, count}: the count grows with the tower level and with the
        /// star's bonus percent (SysResourceDomainRefreshVo.add).
        /// </summary>
        public uint[] ParseAward(uint[] a, uint lvl, byte star)
        {
            // Cloning leaves the caller's row unchanged; a row shorter than two comes back as an
            // unchanged copy.
            uint[] result = (uint[])a.Clone();
            if (result.Length < 2)
            {
                return result;
            }
            SysResourceDomainRefreshVo starVo = BaseDataMgr.instance.GetDataById<SysResourceDomainRefreshVo>((uint)star);
            uint add = starVo != null ? starVo.add : 0;
            // Integer math on the last element. Count 10, lvl 3 and add 20 give 10*3*120/100 = 36.
            // Count 10, lvl 1 and add 5 give 1050/100 = 10 after truncation. A missing star row
            // means add is 0.
            result[result.Length - 1] = a[a.Length - 1] * lvl * (100 + add) / 100;
            return result;
        }
    }
}

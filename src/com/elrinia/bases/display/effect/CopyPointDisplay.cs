/*
 * Map point display that only adds a copy group id to its base display.
 */
using UnityEngine;
using com.elrinia.bases.controller;
using com.game.data;
using com.game.manager;
using com.game.vo;

namespace com.elrinia.bases.display.effect
{
    public class CopyPointDisplay : BaseDisplay
    {
        public int copyGroupId = 0;
    }
}

/*
 * Checks the iOS SDK helper where no native SDK answers: initialisation creates the observer
 * object and echoes the channel, payment and login report failure, and messages sent to the
 * observer reach the stored callbacks.
 */
using Helpers;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class IOSSDKHelperTests : SceneTest
    {
        private string m_answer;

        public IOSSDKHelperTests()
        {
            IOSSDKHelper.InitSDK("AppStore", info => m_answer = "init " + info);
        }

        [Fact]
        public void InitSDKCreatesTheObserverAndTheAnswerReachesTheCallback()
        {
            Assert.NotNull(GameObject.Find("IOSObserver").GetComponent<IOSObserver>());
            Assert.Equal("init AppStore", m_answer);
        }

        [Fact]
        public void PayAnswersFailedWithTheOrder()
        {
            // With no store here, the order JSON comes back unchanged to the failure callback.
            IOSSDKHelper.Pay("{\"productID\":\"gems\"}", info => m_answer = "paid", info => m_answer = "failed " + info);
            Assert.Equal("failed {\"productID\":\"gems\"}", m_answer);
        }

        [Fact]
        public void LoginFailsHereAndANativeSuccessReachesItsCallback()
        {
            IOSSDKHelper.Login(user => m_answer = "user " + user, error => m_answer = "error " + error);
            Assert.Equal("error no sign-in service", m_answer);

            // Sending the message by hand plays the native side's part.
            GameObject.Find("IOSObserver").SendMessage("OnSDKLoginSuccess", "u1");
            Assert.Equal("user u1", m_answer);
        }
    }
}

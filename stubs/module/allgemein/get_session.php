<?php
// Stand-in for the larger program's PHP server: login against UPLOAD_USER and UPLOAD_PASSWORT.
if (($_POST['USERNAME'] ?? '') !== getenv('UPLOAD_USER') || ($_POST['PASSWORT'] ?? '') !== getenv('UPLOAD_PASSWORT')) {
	exit('ERROR: login refused');
}
session_start();
$_SESSION['user'] = $_POST['USERNAME'];
echo session_id();

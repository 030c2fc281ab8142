<?php
// Stand-in for the larger program's PHP server: stores the posted file of a logged-in session in UPLOAD_DIR.
session_id($_GET['SESSIONID'] ?? '');
@session_start();
if (empty($_SESSION['user'])) {
	http_response_code(403);
	exit('ERROR: not logged in');
}
$name = basename($_FILES['file']['name']);
move_uploaded_file($_FILES['file']['tmp_name'], getenv('UPLOAD_DIR') . '/' . $name);
echo "stored $name\n";
